/*
 * Exercises the social networking manager from two IMGUI screens, one for Facebook and one for
 * Twitter, switched by a flag that the top button of each screen flips. Start initializes the
 * shared manager and subscribes logging handlers to its success and failure events, so outcomes
 * raised on those events reach the log. Screenshot posts go through a coroutine that captures the
 * screen to persistent storage and passes the file path to the post call once the file exists.
 */
using UnityEngine;
using System;
using System.Collections;
using System.IO;

public class SocialNetworkingTest : MonoBehaviour
{
	private const string FACEBOOK_APP_ID = "YOUR_FACEBOOK_APP_ID";

	private const string TWITTER_PUBLIC_KEY = "YOUR_TWITTER_CONSUMER_KEY";
	private const string TWITTER_SECRET_KEY = "YOUR_TWITTER_CONSUMER_SECRET";

	private const string SCREENSHOT_FILE_NAME = "testScreenshot.png";

	/// <summary>
	/// hh is the 12-hour clock with no AM/PM marker, so 14:05 and 02:05 both print as 02:05, and
	/// the year has two digits.
	/// </summary>
	private const string DATETIME_PATTERN = "M/d/yy hh:mm";

	private SocialNetworkingManager manager;

	/// <summary>
	/// Chooses which screen OnGUI draws. A flip takes effect on the next OnGUI call, while the
	/// current call finishes drawing the screen it started.
	/// </summary>
	private bool isFacebook = true;



	void Start ()
    {
		// Init runs before the subscriptions, and Instance returns the same cached object each
		// time, so the handlers attach to the object that was initialized.
		SocialNetworkingManager.Instance.Init(FACEBOOK_APP_ID, TWITTER_PUBLIC_KEY, TWITTER_SECRET_KEY);

		// Both handlers are added once in Start and never removed.
		SocialNetworkingManager.Instance.EventSuccess += () => {
					Debug.Log("SocialNetworkingManager event success!");
		};
		
		SocialNetworkingManager.Instance.EventFailed += delegate(string str) {
					Debug.Log("SocialNetworkingManager event failed - " + str);
		};
	}

	void OnGUI ()
    {
		if (isFacebook)
        {
			ShowFacebookScreen();	
		} else
        {
			ShowTwitterScreen();	
		}	
	}

	private void ShowFacebookScreen ()
    {
		var currentY = 5f;
		var startX = 5f;
		// This uses the same sizing rule as EtceteraTest: if either side is 960 or more, buttons
		// are 320x70 and 80 apart; otherwise they are 160x30 and 40 apart.
		var buttonWidth = (Screen.width >= 960 || Screen.height >= 960) ? 320 : 160;
		var buttonHeight = (Screen.width >= 960 || Screen.height >= 960) ? 70 : 30;
		var buttonYIncrement = buttonHeight + 10f;
        
		if(GUI.Button(new Rect(startX, currentY, buttonWidth, buttonHeight), "** Switch To Twitter Screen **"))
        {
			isFacebook = false;
		}
        
        if(GUI.Button(new Rect(startX, currentY += buttonYIncrement, buttonWidth, buttonHeight), "Facebook Login"))
        {
			SocialNetworkingManager.Instance.FacebookLogin(false);
		}
        
        if(GUI.Button(new Rect(startX, currentY += buttonYIncrement, buttonWidth, buttonHeight), "Facebook ReauthWithPublish"))
        {
			// Passes publish as true; the plain login button passes false.
			SocialNetworkingManager.Instance.FacebookLogin(true);
		}
        
        if(GUI.Button(new Rect(startX, currentY += buttonYIncrement, buttonWidth, buttonHeight), "Facebook SessionValid"))
        {
			Debug.Log("Facebook is session valid: " + SocialNetworkingManager.Instance.IsSessionValid());
		}
        
        if(GUI.Button(new Rect(startX, currentY += buttonYIncrement, buttonWidth, buttonHeight), "Facebook Permissions"))
        {
			// foreach over the returned ArrayList throws if the implementation returns null.
			ArrayList permissions = SocialNetworkingManager.Instance.GetSessionPermissions();
			foreach (var permission in permissions)
            {
				Debug.Log(permission);
			}
		}
        
        if(GUI.Button(new Rect(startX, currentY += buttonYIncrement, buttonWidth, buttonHeight), "Facebook Message"))
        {
			SocialNetworkingManager.Instance.FacebookPostMessage("Hello world - Facebook message! " + DateTime.Now.ToString(DATETIME_PATTERN));
		}
        
        if(GUI.Button(new Rect(startX, currentY += buttonYIncrement, buttonWidth, buttonHeight), "Facebook MessageLink"))
        {
			SocialNetworkingManager.Instance.FacebookPostMessage("Hello world - Facebook message with link " + DateTime.Now.ToString(DATETIME_PATTERN), 
																"http://google.com", 
																"SomeLink");
		}
        
        if(GUI.Button(new Rect(startX, currentY += buttonYIncrement, buttonWidth, buttonHeight), "Facebook ScreenshotWithLink"))
        {
			SocialNetworkingManager.Instance.FacebookPostImage("Hello world - Facebook screenshot with link",
																"http://google.com",
																"SomeLink",
																"http://prime31.com/assets/images/banners/tweetsBannerLogo.png",
																"Image caption");
		}
        
        if(GUI.Button(new Rect(startX, currentY += buttonYIncrement, buttonWidth, buttonHeight), "Facebook Screenshot"))
        {
            // FacebookPostImage receives the absolute path under persistentDataPath, not the bare
            // file name.
            StartCoroutine(CaptureScreenshotThen(path =>
                SocialNetworkingManager.Instance.FacebookPostImage("Hello world - Facebook screenshot", path)));
        }
        
        if(GUI.Button(new Rect(startX, currentY += buttonYIncrement, buttonWidth, buttonHeight), "Facebook Like"))
        {
			// One press posts two likes, one for each URL.
			SocialNetworkingManager.Instance.FacebookPostLike("http://music.example/artist/sample-track");
			SocialNetworkingManager.Instance.FacebookPostLike("http://www.facebook.com/apps/application.php?id=YOUR_FACEBOOK_APP_ID");
		}
        
        if(GUI.Button(new Rect(startX, currentY += buttonYIncrement, buttonWidth, buttonHeight), "Facebook Logout"))
        {
			SocialNetworkingManager.Instance.FacebookLogout();
		}
	}


	private void ShowTwitterScreen ()
    {
		var currentY = 5f;
		var startX = 5f;
		var buttonWidth = (Screen.width >= 960 || Screen.height >= 960) ? 320 : 160;
		var buttonHeight = (Screen.width >= 960 || Screen.height >= 960) ? 70 : 30;
		var buttonYIncrement = buttonHeight + 10f;
        
		if(GUI.Button(new Rect(startX, currentY, buttonWidth, buttonHeight), "** Switch To Facebook Screen **"))
        {
			isFacebook = true;
		}
        
        if(GUI.Button(new Rect(startX, currentY += buttonYIncrement, buttonWidth, buttonHeight), "Twitter Login"))
        {
			SocialNetworkingManager.Instance.TwitterLogin();
		}
        
        if(GUI.Button(new Rect(startX, currentY += buttonYIncrement, buttonWidth, buttonHeight), "Twitter IsLoggedIn"))
        {
			Debug.Log("Twitter is logged in: " + SocialNetworkingManager.Instance.TwitterIsLoggedIn());
		}
        
        if(GUI.Button(new Rect(startX, currentY += buttonYIncrement, buttonWidth, buttonHeight), "Twitter UserName"))
        {
			Debug.Log("Twitter username: " + SocialNetworkingManager.Instance.TwitterLoggedInUserName());
		}
        
        if(GUI.Button(new Rect(startX, currentY += buttonYIncrement, buttonWidth, buttonHeight), "Twitter Message"))
        {
			SocialNetworkingManager.Instance.TwitterPostMessage("Hello world - Twitter message! " + DateTime.Now.ToString(DATETIME_PATTERN));
		}
        
        if(GUI.Button(new Rect(startX, currentY += buttonYIncrement, buttonWidth, buttonHeight), "Twitter Image"))
        {
            // The Twitter post uses the same file name as the Facebook screenshot, so each capture
            // replaces the previous one on disk.
            StartCoroutine(CaptureScreenshotThen(path =>
                SocialNetworkingManager.Instance.TwitterPostImage("Hello world - Twitter image!", path)));
        }
        
        if(GUI.Button(new Rect(startX, currentY += buttonYIncrement, buttonWidth, buttonHeight), "Twitter FollowUs"))
        {
			SocialNetworkingManager.Instance.TwitterSendFollowUsRequest();
		}
        
        if(GUI.Button(new Rect(startX, currentY += buttonYIncrement, buttonWidth, buttonHeight), "Twitter Logout"))
        {
			SocialNetworkingManager.Instance.TwitterLogout();
		}
	}

	/// <summary>
	/// The capture is written only at the end of the frame, so the previous file is removed first
	/// and the post waits until the new one is there.
	/// </summary>
	private IEnumerator CaptureScreenshotThen(Action<string> post)
	{
		// The path joins persistentDataPath with the same name passed to CaptureScreenshot, so
		// File.Exists watches the exact file the capture writes.
		string path = Application.persistentDataPath + "/" + SCREENSHOT_FILE_NAME;
		if (File.Exists(path))
		{
			File.Delete(path);
		}
		// save the screenshot to the disk. Path relative to the Application.persistentDataPath
		Application.CaptureScreenshot(SCREENSHOT_FILE_NAME);
		// The loop polls once per frame with no timeout. If the file never appears, the coroutine
		// waits until the behaviour is stopped or destroyed, and post is never called.
		while (!File.Exists(path))
		{
			yield return null;
		}
		// post runs on the main thread inside the coroutine, at least one frame after the capture
		// request.
		post(path);
	}
}
