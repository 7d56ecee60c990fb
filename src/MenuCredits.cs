/*
 * Runs the credits screen. On show it pools a credits container scaled to 0.7, wakes buttons[0]
 * and centers the menu on screen. Each frame while shown, Update moves the credits by
 * creditsSpeedY per second. Once they reach y 800, or Escape is pressed, it hides this menu and
 * shows MenuMain. On hide it returns the pooled parts it holds and turns the Line renderer off,
 * and _enabled keeps Update idle meanwhile.
 */
using System.Collections;
using UnityEngine;

public class MenuCredits : MenuBase
{
    private Container screenNoise;
    private Container screenFrame;
    private Container credits;
    private Container creditsTitles;
    private Container publisherTitles;
	private Container totalDefenceImage;
    private Container lansaRixImage;
    private Container ifrImage;

    public GameObject screenNoisePrefab;
    public GameObject screenFramePrefab;
    public GameObject creditsPrefab;
    public GameObject creditsTitlePrefab;
	public GameObject publisherTitlePrefab;
    
    public GameObject totalDefenceImagePrefab;
    public GameObject lansaRixImagePrefab;
    public GameObject ifrImagePrefab;
    
    public float screenLineSpeedY = 200;
    public float screenLineMinY = -100;
    public float screenLineMaxY = 868;

    /// <summary>
    /// Credits speed per second and the y range they wrap within.
    /// </summary>
    public float creditsSpeedY = 150;
    public float creditsMinY = -300;
    public float creditsMaxY = 1300;

    public float gameImageOffset = 100;
    public float lansaRixImageOffset = 200;
    public float ifrImageOffset = 200;
    public float publisherTitlesOffset = 200;

    /// <summary>
    /// Static, so a value set before opening the menu persists across instances.
    /// </summary>
    public static CreditsPreceeder Preceeder = CreditsPreceeder.FromMainMenu;

    private Transform screenLineTransform;
    private Renderer screenLineRenderer;
    private bool _enabled;

    public override void Init_DontCallMeManually()
    {
        base.Init_DontCallMeManually();

        // Needs a child named Line with a Renderer; it stays hidden until the menu shows.
        screenLineTransform = myTransform.Find("Line");
        screenLineRenderer = screenLineTransform.GetComponent<Renderer>();
        screenLineRenderer.enabled = false;
    }

    protected override void OnMenuShow()
    {
        base.OnMenuShow();

        // Lets Update run; credits is created in this same call, before any frame can use it.
        _enabled = true;

        // credits
        credits = ObjectPool.Get(creditsPrefab);
        // Starts 200 units left and creditsMinY below the menu's position as it is before the
        // centering below.
        credits.WakeUp(myTransform.position + new Vector3(-200, creditsMinY, 0));
        credits.myGameObject.transform.localScale = new Vector3(0.7f,0.7f,0.7f);
        // close button
        if (buttons != null && buttons.Length > 0 && buttons[0] != null)
        {
            buttons[0].WakeUp(myTransform, Vector3.zero);
        }

        screenLineRenderer.enabled = true;

		myTransform.position =  new Vector3(Const.ScreenWidth/2,Const.ScreenHeight/2);

    }

    protected override void OnMenuHide()
    {
        if (screenLineRenderer != null)
            screenLineRenderer.enabled = false;

        // Cleared before the credits are returned, so Update stops touching them.
        _enabled = false;

        if (screenNoise != null)
        {
            screenNoise.ReturnToPool();
            screenNoise = null;
        }

        if (screenFrame != null)
        {
            screenFrame.ReturnToPool();
            screenFrame = null;
        }

        if (credits != null)
        {
            credits.ReturnToPool();
            credits = null;
        }
		
        if (creditsTitles != null)
        {
            creditsTitles.ReturnToPool();
            creditsTitles = null;  
        }

		if (publisherTitles != null)
		{
			publisherTitles.ReturnToPool();
			publisherTitles = null;  
		}
		
        if (lansaRixImage != null)
        {
            lansaRixImage.ReturnToPool();
            lansaRixImage = null;
        }
		
        if (totalDefenceImage != null)
        {
            totalDefenceImage.ReturnToPool();
            totalDefenceImage = null;
        }

        if (buttons != null && buttons.Length > 0 && buttons[0] != null)
        {
            buttons[0].Disable();
        }

        base.OnMenuHide();
    }

    public override void Command(Hashtable args)
    {
        ;
    }

    // Update is called once per frame
    public void Update()
    {
        // While enabled, credits must be non-null.
        if (!_enabled)
            return;

        Vector3 pos = screenLineTransform.position;

        float delta = screenLineSpeedY * Time.deltaTime;

        if (pos.y + delta > screenLineMaxY)
        {
            pos.y = screenLineMinY;
        }
        else if (pos.y + delta < screenLineMinY)
        {
            pos.y = screenLineMaxY;
        }
        else
        {
            pos.y += delta;
        }

        pos = credits.myTransform.position;

        // Wrap rule: a step past max jumps to min, a step past min jumps to max, otherwise the
        // step is added.
        delta = creditsSpeedY * Time.deltaTime;

        if (pos.y + delta > creditsMaxY)
        {
            pos.y = creditsMinY;
        }
        else if (pos.y + delta < creditsMinY)
        {
            pos.y = creditsMaxY;
        }
        else
        {
            pos.y += delta;
        }
		// With the defaults, 800 is below creditsMaxY 1300, so this exit comes first; e.g. 798
		// plus 3 gives 801 and the menu closes without moving the credits.
		if( pos.y >= 800 ) 
		{
			pos.y = screenLineMinY;
			myGUI.HideMenu("MenuCredits");
			myGUI.ShowMenu("MenuMain");
			return;
		}

		
        credits.myTransform.position = pos;

        // Checked after the scroll step, so a frame that reaches 800 has already returned.
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            myGUI.HideMenu("MenuCredits");
            myGUI.ShowMenu("MenuMain");
        }
    }
}
