/*
 * Wraps native Android dialogs, a web view, a review prompt, an email composer and a progress
 * dialog behind one abstract API reached through the static Instance property. The first read of
 * Instance creates the Android implementation and a persistent GameObject named
 * "EtceteraAndroidManager", and later reads reuse both. Methods that take a callback subscribe a
 * pair of one-shot delegates to static events on EtceteraAndroidManager before calling into
 * EtceteraAndroid. Whichever delegate of a pair runs first invokes the caller's handler and
 * removes both.
 */
using UnityEngine;
using System;


public abstract class EtceteraPluginManager
{
	/// <summary>
	/// Holds the one shared implementation; it stays null until Instance is first read.
	/// </summary>
	protected static EtceteraPluginManager instance;
	
	
	public abstract void ShowWebPage(string url, bool showControls, Action handler);
	public abstract void ShowPromptWithOneField(string title, string message, string hint, string text, string ok, string cancell, bool autocomplete, Action<string> handler);
	public abstract void ShowPromptWithTwoFields(string title, string message, string hint, string text, string hint2, string text2, string ok, string cancell, bool autocomplete, Action<string, string> handler);
	public abstract void ShowAlertWithTitleMessageAndButtons(string title, string message, string ok, string cancell, Action<string> handler);
	public abstract void AskForReview(int launchesUntilPrompt, int hoursUntilFirstPrompt, int hoursBetweenPrompts, string title, string message, string iTunesUrl, bool isAmazonAppStore);
	public abstract void ShowMailComposer(string toAddress, string subject, string body, bool isHTML, Action<string> handler);
	public abstract bool IsEmailAvailable();
	public abstract void ShowActivityView(string title, string message);
	public abstract void HideActivityView();

	
	
	/// <summary>
	/// The implementation and the named GameObject are created together on first access, and every
	/// later access returns the cached object without touching the scene.
	/// </summary>
	public static EtceteraPluginManager Instance
    {
        get
        {
            if (instance == null)
            {
				instance = new EtceteraPluginManager_Android();
                InstantiateGameObjectWithClass("EtceteraAndroidManager", true);
            }
            
            return instance;
        }
    }
	
	
	/// <summary>
	/// GameObject.Find matches only active objects by name, so an inactive object with the same
	/// name is not found and a second one is created.
	/// </summary>
	protected static void InstantiateGameObjectWithClass(string name, bool keepAlive)
	{
		// if we already have the game object, dont create a duplicate
		GameObject go = GameObject.Find(name);
		if (go == null)
		{
			go = new GameObject(name);
		}
		// DontDestroyOnLoad applies both to a found object and to a newly created one.
		if (keepAlive)
			GameObject.DontDestroyOnLoad(go);
	}
	
}


/// <summary>
/// Keeps no fields of its own; all per-call state lives in the delegates each method creates.
/// </summary>
public class EtceteraPluginManager_Android : EtceteraPluginManager
{
	public EtceteraPluginManager_Android()
	{}
	
	
	/// <summary>
	/// act is declared as null before the lambda is assigned so the lambda can name itself to
	/// unsubscribe, because C# rejects a lambda that reads a local that is not yet definitely
	/// assigned. With a null handler nothing is subscribed and only the web view opens.
	/// </summary>
	public override void ShowWebPage(string url, bool showControls, Action handler)
	{
		if (handler != null)
		{
			Action act = null;
			act = delegate
			{
				// handler runs before the unsubscribe, so if it throws, act stays attached to
				// webViewCancelledEvent.
				handler();
				EtceteraAndroidManager.webViewCancelledEvent -= act;
			};
			
			EtceteraAndroidManager.webViewCancelledEvent += act;
		}
		
		EtceteraAndroid.showWebView(url);
	}
	
	
	/// <summary>
	/// Cancelling passes null to handler and finishing passes the entered text. For example, typing
	/// "abc" and confirming gives handler("abc"). Either path detaches both delegates, so one
	/// call's handler sees at most one outcome.
	/// </summary>
	public override void ShowPromptWithOneField(string title, string message, string hint, string text, string ok, string cancell, bool autocomplete, Action<string> handler)
	{
		if (handler != null)
		{
			Action act_cancell = null;
			Action<string> act_select = null;
			
			act_cancell = delegate()
			{
				handler(null);
				EtceteraAndroidManager.promptCancelledEvent -= act_cancell;
				EtceteraAndroidManager.promptFinishedWithTextEvent -= act_select;
			};
		
			act_select = delegate(string s)
			{
				handler(s);
				EtceteraAndroidManager.promptCancelledEvent -= act_cancell;
				EtceteraAndroidManager.promptFinishedWithTextEvent -= act_select;
			};
			
			EtceteraAndroidManager.promptCancelledEvent += act_cancell;
			EtceteraAndroidManager.promptFinishedWithTextEvent += act_select;
		}
		
		// The prompt is requested only after both delegates are attached.
		EtceteraAndroid.showAlertPrompt(title, message, hint, text, ok, cancell);
	}

	
	/// <summary>
	/// Follows the one-field pattern on the two-field events. Cancelling gives handler(null, null),
	/// and confirming passes both field texts in field order.
	/// </summary>
	public override void ShowPromptWithTwoFields(string title, string message, string hint, string text, string hint2, string text2, string ok, string cancell, bool autocomplete, Action<string, string> handler)
	{
		if (handler != null)
		{
			Action act_cancell = null;
			Action<string, string> act_select = null;
			
			act_cancell = delegate()
			{
				handler(null, null);
				EtceteraAndroidManager.twoFieldPromptCancelledEvent -= act_cancell;
				EtceteraAndroidManager.twoFieldPromptFinishedWithTextEvent -= act_select;
			};
			
			act_select = delegate(string s1, string s2)
			{
				handler(s1, s2);
				EtceteraAndroidManager.twoFieldPromptCancelledEvent -= act_cancell;
				EtceteraAndroidManager.twoFieldPromptFinishedWithTextEvent -= act_select;
			};
			
			EtceteraAndroidManager.twoFieldPromptCancelledEvent += act_cancell;
			EtceteraAndroidManager.twoFieldPromptFinishedWithTextEvent += act_select;
		}
		
		EtceteraAndroid.showAlertPromptWithTwoFields(title, message, hint, text, hint2, text2, ok, cancell);
	}
	
	
	/// <summary>
	/// Cancel yields handler(null), and a click passes on the string carried by
	/// alertButtonClickedEvent.
	/// </summary>
	public override void ShowAlertWithTitleMessageAndButtons(string title, string message, string ok, string cancell, Action<string> handler)
	{
		if (handler != null)
		{
			Action act_cancell = null;
			Action<string> act_select = null;
			
			act_cancell = delegate()
			{
				handler(null);
				EtceteraAndroidManager.alertCancelledEvent -= act_cancell;
				EtceteraAndroidManager.alertButtonClickedEvent -= act_select;
			};
		
			act_select = delegate(string s)
			{
				handler(s);
				EtceteraAndroidManager.alertCancelledEvent -= act_cancell;
				EtceteraAndroidManager.alertButtonClickedEvent -= act_select;
			};
			
			EtceteraAndroidManager.alertCancelledEvent += act_cancell;
			EtceteraAndroidManager.alertButtonClickedEvent += act_select;
		}
		
		// A null or empty cancell selects the three-argument showAlert overload. For example,
		// cancell "" calls showAlert(title, message, ok).
		if (!String.IsNullOrEmpty(cancell))
		{
			EtceteraAndroid.showAlert(title, message, ok, cancell);
		}
		else
		{
			EtceteraAndroid.showAlert(title, message, ok);
		}
	}
	
	
	/// <summary>
	/// The package name read from the application context is passed to the review calls as the app
	/// id.
	/// </summary>
	public override void AskForReview(int launchesUntilPrompt, int hoursUntilFirstPrompt, int hoursBetweenPrompts, string title, string message, string iTunesUrl, bool isAmazonAppStore)
	{
		// grab a reference to our current unity activity; the wrappers are released once the
		// package name is read
		string app_id;
		using (var unityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
		using (var currentActivity = unityPlayer.GetStatic<AndroidJavaObject>("currentActivity"))
		using (var context = currentActivity.Call<AndroidJavaObject>("getApplicationContext"))
		{
			// getPackageName is the Android Context method that returns the application's package
			// id string.
			app_id = context.Call<string>("getPackageName");
		}
		
		// The prompt goes straight to askForReviewNow only when all three counters are zero. For
		// example, (0,0,0) takes this branch, while (5,0,0) takes the scheduled askForReview path.
		if (launchesUntilPrompt == 0 && hoursUntilFirstPrompt == 0 && hoursBetweenPrompts == 0)
		{
			// force the prompt to show
			EtceteraAndroid.askForReviewNow(title, message, app_id, isAmazonAppStore);
		}
		else
		{
			EtceteraAndroid.askForReview(launchesUntilPrompt, hoursUntilFirstPrompt, hoursBetweenPrompts, title, message, app_id, isAmazonAppStore);
		}
	}
	
	
	public override void ShowMailComposer(string toAddress, string subject, string body, bool isHTML, Action<string> handler)
	{
		EtceteraAndroid.showEmailComposer(toAddress, subject, body, isHTML);
	}
	
	/// <summary>
	/// Answers true without querying the device.
	/// </summary>
	public override bool IsEmailAvailable()
	{ return true; }
	
	/// <summary>
	/// The test pairs this call with HideActivityView ten seconds later.
	/// </summary>
	public override void ShowActivityView(string title, string message)
	{
		EtceteraAndroid.showProgressDialog(title, message);
	}
	
	public override void HideActivityView()
	{
		EtceteraAndroid.hideProgressDialog();
	}
}
