/*
 * Each frame mirrors the saved diamond count into the text box. It redraws only when the shown
 * text differs.
 */
using UnityEngine;

public class DiamondsValue : MonoBehaviour
{
	public TextBox value;

    void Start()
    {
    }
	
	// Update is called once per frame
	void Update ()
	{
	    if (value.Text.Equals(PlayerPrefs.GetInt(Const.Diamonds).ToString()))
	    {
	        return;
	    }
	    else
	    {
	        value.Text = PlayerPrefs.GetInt(Const.Diamonds).ToString();
	        value.UpdateText();
	    }
	}
}
