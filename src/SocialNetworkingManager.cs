/*
 * Declares the Facebook and Twitter operations and a success and failure event pair as an abstract
 * contract, with an Android implementation behind the static Instance property. The posting and
 * login operations return nothing, and the test watches their outcomes through EventSuccess and
 * EventFailed. Only the session, login and permission queries return values directly.
 */
using UnityEngine;
using System;
using System.Collections;


public abstract class SocialNetworkingManager
{
    protected static SocialNetworkingManager instance;

    #region Facebook

    public abstract event Action EventSuccess;
    public abstract event Action<string> EventFailed;

    /// <summary>
    /// The test calls Init from Start before any other member, passing the Facebook app id and both
    /// Twitter keys.
    /// </summary>
    public abstract void Init(string fbAppId, string twPublicKey, string twSecretKey);

    public abstract void FacebookLogin(bool publish);

    public abstract void FacebookLogout();

    public abstract bool IsSessionValid();

    public abstract ArrayList GetSessionPermissions();

    public abstract void FacebookPostImage(string message, string imagePath);

    public abstract void FacebookPostImage(string message,
                                     string link,
                                     string linkName,
                                     string imageLink,
                                     string caption);

    public abstract void FacebookPostMessage(string message);

    public abstract void FacebookPostMessage(string message, string link, string linkName);

    public abstract void FacebookPostLike(string objectLink);

    #endregion

    #region Twitter

    public abstract void TwitterLogin ();

    public abstract void TwitterLogout ();
	
	public abstract bool TwitterIsLoggedIn ();
	
	public abstract string TwitterLoggedInUserName ();

	public abstract void TwitterSendFollowUsRequest();

	public abstract void TwitterPostMessage ( string message );

    public abstract void TwitterPostImage ( string message, string imagePath );
    #endregion


   
    /// <summary>
    /// Unlike EtceteraPluginManager.Instance, this getter creates no GameObject. First access
    /// constructs SocialNetworkingManager_Android and caches it in instance.
    /// </summary>
    public static SocialNetworkingManager Instance
    {
        get
        {
            if (instance == null)
            {
                instance = new SocialNetworkingManager_Android();
			}
			
            return instance;
        }
    }
	
	
	/// <summary>
	/// This is an instance method here rather than a static one; it finds or creates a GameObject
	/// by name and, with keepAlive, marks it DontDestroyOnLoad.
	/// </summary>
	protected void InstantiateGameObjectWithClass(string name, bool keepAlive)
	{
		// if we already have the game object, dont create a duplicate
		GameObject go = GameObject.Find(name);
		if (go == null)
		{
			go = new GameObject(name);
		}
		if (keepAlive)
			GameObject.DontDestroyOnLoad(go);
	}
	
}
