/*
 * Draws a column of IMGUI buttons, each calling one EtceteraPluginManager method with fixed
 * arguments and logging the callback result through Debug.Log. The activity-view button runs a
 * coroutine that shows the progress view, waits ten seconds and hides it again.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;



public class EtceteraTest : MonoBehaviour
{
    void Start()
    {}
    
    
    /// <summary>
    /// OnGUI can run several times per frame, but GUI.Button returns true only for the event in
    /// which a click completes, so each click fires its call once.
    /// </summary>
    void OnGUI()
    {
        var currentY = 5f;
        var startX = 5f;
        // If either screen side is 960 pixels or more, the large size is used. For example,
        // 1280x720 gives 320x70 buttons spaced 80 apart, while 800x480 gives 160x30 buttons spaced
        // 40 apart.
        var buttonWidth = (Screen.width >= 960 || Screen.height >= 960) ? 320 : 160;
        var buttonHeight = (Screen.width >= 960 || Screen.height >= 960) ? 70 : 30;
        var buttonYIncrement = buttonHeight + 10f;
        
        if(GUI.Button(new Rect(startX, currentY, buttonWidth, buttonHeight), "Show Web Page"))
        {
            EtceteraPluginManager.Instance.ShowWebPage("http://lenta.ru", true, delegate
            {
                Debug.Log("ShowWebPage result - closed");
            });
        }
        
        // currentY is advanced inside each Rect argument, so buttons stack in the order they are
        // written, and a new button needs the same += form.
        if(GUI.Button(new Rect(startX, currentY += buttonYIncrement, buttonWidth, buttonHeight), "Show Prompt"))
        {
            EtceteraPluginManager.Instance.ShowPromptWithOneField("Title", "Message text", "hint", "text", "Ok", "Cancell", true, delegate(string str){
                Debug.Log("ShowPromptWithOneField result - " + str);
            });
        }
        
        if(GUI.Button(new Rect(startX, currentY += buttonYIncrement, buttonWidth, buttonHeight), "Show Prompt Two Fields"))
        {
            EtceteraPluginManager.Instance.ShowPromptWithTwoFields("Title", "Message text", "hint1", "text1", "hint2", "text2", "Ok", "Cancell", true, delegate(string str1, string str2){
                Debug.Log("ShowPromptWithTwoFields result - " + str1 + "; " + str2);
            });
        }
        
        if(GUI.Button(new Rect(startX, currentY += buttonYIncrement, buttonWidth, buttonHeight), "Show Alert"))
        {
            EtceteraPluginManager.Instance.ShowAlertWithTitleMessageAndButtons("Title", "Message text", "Ok", "Cancell", delegate(string str){
                Debug.Log("ShowAlertWithTitleMessageAndButtons result - " + str);
            });
        }
        
        if(GUI.Button(new Rect(startX, currentY += buttonYIncrement, buttonWidth, buttonHeight), "Show Ask For Review"))
        {
            // Passing zero for all three counters makes AskForReview show the prompt at once
            // instead of scheduling it.
            EtceteraPluginManager.Instance.AskForReview(0, 0, 0, "Title", "Message text", "https://store.example/app/sample-game/id000000000", false);
        }
        
        if(GUI.Button(new Rect(startX, currentY += buttonYIncrement, buttonWidth, buttonHeight), "Show Mail Composer"))
        {
			// When email is not reported as available, the button opens a mailto link in the web
			// view instead.
			if (EtceteraPluginManager.Instance.IsEmailAvailable())
			{
				EtceteraPluginManager.Instance.ShowMailComposer("someone@mail.example", "Hello world!", "Some text here", false, delegate(string str) {
					Debug.Log("ShowMailComposer result - " + str);
				});
			}
			else
			{
				Debug.Log("Email is not available!");
				EtceteraPluginManager.Instance.ShowWebPage("mailto:someone@mail.example", false, delegate
				{
	               Debug.Log("ShowWebPage result - closed");
	            });
			}
        }
        
        
        if(GUI.Button(new Rect(startX, currentY += buttonYIncrement, buttonWidth, buttonHeight), "Show Activity View"))
        {
            StartCoroutine(ShowActivityView());
        }
    }
    
    /// <summary>
    /// Running as a coroutine keeps the ten-second wait from blocking OnGUI. A second press starts
    /// another coroutine, and each coroutine hides the view ten seconds after its own press.
    /// </summary>
    private IEnumerator ShowActivityView()
    {
        EtceteraPluginManager.Instance.ShowActivityView("Title", "Message");
        Debug.Log("ShowActivityView");
        
        yield return new WaitForSeconds(10f);
        
        EtceteraPluginManager.Instance.HideActivityView();
        Debug.Log("HideActivityView");
    }
}
