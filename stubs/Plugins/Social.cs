// Stand-in for the Prime31 Facebook and Twitter plugins for Android. Nobody is signed in here:
// sessions are never valid, logins never end (their events are never raised) unless a test answers
// a Facebook login (FacebookManager.AnswerLoginForTest), and a post answers its completion handler
// with the error "not signed in". Calls are recorded in PluginCalls.
using System;
using System.Collections.Generic;
using UnityEngine;

#pragma warning disable 0067 // events that a signed-out stand-in never raises

public class Facebook
{
    private const string NotSignedIn = "not signed in";

    private static readonly Facebook shared = new Facebook();

    public static Facebook instance { get { return shared; } }

    public void post(string path, Dictionary<string, object> parameters, Action<string, object> completionHandler)
    {
        PluginCalls.Record("Facebook", "post", path, parameters);
        Fail(completionHandler);
    }

    public void postImage(byte[] image, string message, Action<string, object> completionHandler)
    {
        PluginCalls.Record("Facebook", "postImage", image, message);
        Fail(completionHandler);
    }

    public void postMessage(string message, Action<string, object> completionHandler)
    {
        PluginCalls.Record("Facebook", "postMessage", message);
        Fail(completionHandler);
    }

    public void postMessageWithLink(string message, string link, string linkName, Action<string, object> completionHandler)
    {
        PluginCalls.Record("Facebook", "postMessageWithLink", message, link, linkName);
        Fail(completionHandler);
    }

    public void postMessageWithLinkAndLinkToImage(string message, string link, string linkName, string linkToImage, string caption,
        Action<string, object> completionHandler)
    {
        PluginCalls.Record("Facebook", "postMessageWithLinkAndLinkToImage", message, link, linkName, linkToImage, caption);
        Fail(completionHandler);
    }

    private static void Fail(Action<string, object> completionHandler)
    {
        if (completionHandler != null)
            completionHandler(NotSignedIn, null);
    }
}

public static class FacebookAndroid
{
    public static void init(string appId) { PluginCalls.Record("FacebookAndroid", "init", appId); }

    internal static bool sessionValid;

    public static bool isSessionValid() { return sessionValid; }

    public static void loginWithSingleSignOn(string[] permissions) { PluginCalls.Record("FacebookAndroid", "loginWithSingleSignOn", permissions); }

    public static void logout()
    {
        PluginCalls.Record("FacebookAndroid", "logout");
        sessionValid = false;
    }
}

public class FacebookManager : MonoBehaviour
{
    public static event Action loginSucceededEvent;
    public static event Action<string> loginFailedEvent;

    /// <summary>
    /// Stand-in only, for tests: the login asked for ends as its user answers it. A null error
    /// succeeds (the session is valid until logout); any other fails or cancels it and leaves the
    /// session as it was. Nothing in the game or the start calls it.
    /// </summary>
    public static void AnswerLoginForTest(string error)
    {
        if (error == null)
        {
            FacebookAndroid.sessionValid = true;
            if (loginSucceededEvent != null) loginSucceededEvent();
        }
        else if (loginFailedEvent != null)
        {
            loginFailedEvent(error);
        }
    }
}

public static class TwitterAndroid
{
    public static void init(string consumerKey, string consumerSecret) { PluginCalls.Record("TwitterAndroid", "init", consumerKey, consumerSecret); }

    public static bool isLoggedIn() { return false; }

    public static void showLoginDialog() { PluginCalls.Record("TwitterAndroid", "showLoginDialog"); }

    public static void logout() { PluginCalls.Record("TwitterAndroid", "logout"); }

    public static void postUpdate(string update) { PluginCalls.Record("TwitterAndroid", "postUpdate", update); }

    public static void postUpdateWithImage(string update, byte[] image) { PluginCalls.Record("TwitterAndroid", "postUpdateWithImage", update, image); }

    public static void performRequest(string methodType, string path, Dictionary<string, string> parameters)
    {
        PluginCalls.Record("TwitterAndroid", "performRequest", methodType, path, parameters);
    }
}

public class TwitterAndroidManager : MonoBehaviour
{
    public static event Action twitterInitializedEvent;
    public static event Action<string> loginDidSucceedEvent;
}
