/*
 * Implements SocialNetworkingManager on Android by forwarding to Facebook and Twitter plugin
 * calls. Init must run first: each public method checks that the matching app id or key pair was
 * stored and throws otherwise. A post goes out at once when the user is logged in. For Facebook, a
 * publish login must also have succeeded. Otherwise the post subscribes a handler to the plugin's
 * login-success event and starts a login, so it runs after that login succeeds. Facebook posts
 * report back through CompletionHandler, which raises EventSuccess or EventFailed; Twitter
 * initialization is tracked through twitterInitializedEvent.
 */
using System.Collections;
using System.IO;
using System;
using System.Collections.Generic;

public class SocialNetworkingManager_Android : SocialNetworkingManager
{
    /// <summary>
    /// A non-empty value marks Facebook as initialized; every Facebook method checks it before
    /// doing anything.
    /// </summary>
    private string facebookAppId  = null;
    /// <summary>
    /// Both Twitter keys must be non-empty for any Twitter method to run; otherwise they throw.
    /// </summary>
    private string twitterPublicKey = null;
    private string twitterSecretKey = null;
    /// <summary>
    /// Set by EventTwitterInitialized when the plugin signals it is ready. Cleared by
    /// TwitterLogout, so the next TwitterLogin goes back through init.
    /// </summary>
    private bool twitterInitialized = false;
    /// <summary>
    /// Set when a publish login succeeds, not when it is requested. Posts go out directly only when
    /// this flag and a valid session both hold. Otherwise they request a publish login first.
    /// </summary>
    private bool facebookLoginPublish = false;
    
    #region ISocialNetworkingManager implementation
    
    public SocialNetworkingManager_Android()
    {
    }
    
    private event Action eventSuccess;
    /// <summary>
    /// Forwards to a private event so CompletionHandler can raise it when a Facebook post callback
    /// reports no error.
    /// </summary>
    public override event Action EventSuccess
    {
        add
        {
            this.eventSuccess += value;
        }
        remove
        {
            this.eventSuccess -= value;
        }
    }
    
    private event Action<string> eventFailed;
    /// <summary>
    /// Raised by CompletionHandler with the error string of a failed Facebook post.
    /// </summary>
    public override event Action<string> EventFailed
    {
        add
        {
            this.eventFailed += value;
        }
        remove
        {
            this.eventFailed -= value;
        }
    }
    
    /// <summary>
    /// Each network is set up only when its values are non-empty, so a caller can enable just one.
    /// Passing empty values for a network leaves it uninitialized, and its methods then throw.
    /// </summary>
    public override void Init(string fbAppId, string twPublicKey, string twSecretKey) {
        if(!string.IsNullOrEmpty(fbAppId)) {
            this.facebookAppId = fbAppId;
            InstantiateGameObjectWithClass("FacebookManager", true);
            InstantiateGameObjectWithClass("FacebookEventListener", true);
            FacebookAndroid.init( this.facebookAppId );
        }
        
        if(!string.IsNullOrEmpty(twPublicKey) && !string.IsNullOrEmpty(twSecretKey)) {
            this.twitterPublicKey = twPublicKey;
            this.twitterSecretKey = twSecretKey;
            InstantiateGameObjectWithClass("TwitterAndroidManager", true);
            InstantiateGameObjectWithClass("TwitterAndroidEventListener", true);
            // Subscribed before init so the initialized signal is caught whenever it fires; the
            // handler removes itself after the first signal.
            TwitterAndroidManager.twitterInitializedEvent += EventTwitterInitialized;
            TwitterAndroid.init( this.twitterPublicKey, this.twitterSecretKey );
        }
    }
    
    public override void FacebookLogin (bool publish)
    {
        if(!string.IsNullOrEmpty(this.facebookAppId)) {
            // A publish login requests email and publish_actions; a plain login requests email
            // only and never sets facebookLoginPublish.
            if(publish) {
                // The flag is set once this login succeeds; a failed or cancelled one leaves it.
                FacebookManager.loginSucceededEvent += EventFacebookPublishGranted;
                FacebookManager.loginFailedEvent += EventFacebookPublishRefused;
                FacebookAndroid.loginWithSingleSignOn( new string[]{ "email", "publish_actions" } );
            } else {
                FacebookAndroid.loginWithSingleSignOn( new string[]{ "email" } );
            }
        } else {
            throw new Exception("SocialNetworkingManager is not initialized! Call Init method properly!");
        }
    }
    
    /// <summary>
    /// Asks for a publish login and posts once it succeeds. The handlers start as null so the
    /// delegates can refer to themselves; both unsubscribe after the login ends, so a failed one
    /// drops the post.
    /// </summary>
    private void PostAfterPublishLogin(Action post)
    {
        Action handler = null;
        Action<string> failed = null;
        // Posts first, then removes both delegates so a later login does not repeat the post.
        // Nothing is posted and no event is raised when the login fails.
        handler = delegate {
            post();
            FacebookManager.loginSucceededEvent -= handler;
            FacebookManager.loginFailedEvent -= failed;
        };
        failed = delegate {
            FacebookManager.loginSucceededEvent -= handler;
            FacebookManager.loginFailedEvent -= failed;
        };
        FacebookManager.loginSucceededEvent += handler;
        FacebookManager.loginFailedEvent += failed;
        // FacebookLogin(true) also subscribes EventFacebookPublishGranted. After a success the
        // flag is set, so later posts go out directly without another login.
        FacebookLogin( true );
    }
    
    public override void FacebookLogout ()
    {
        if(!string.IsNullOrEmpty(this.facebookAppId)) {
            // Clearing the flag makes the next post request a publish login again, even if a new
            // session becomes valid.
            facebookLoginPublish = false;
            FacebookAndroid.logout();
        } else {
            throw new Exception("SocialNetworkingManager is not initialized! Call Init method properly!");
        }
    }
    
    public override bool IsSessionValid ()
    {
        if(!string.IsNullOrEmpty(this.facebookAppId)) {
            return FacebookAndroid.isSessionValid();
        } else {
            throw new Exception("SocialNetworkingManager is not initialized! Call Init method properly!");
        }
    }

    /// <summary>
    /// Once Facebook is initialized, this returns a new empty list whatever the session holds.
    /// </summary>
    public override ArrayList GetSessionPermissions ()
    {
        if(!string.IsNullOrEmpty(this.facebookAppId)) {
            return new ArrayList();
        } else {
            throw new Exception("SocialNetworkingManager is not initialized! Call Init method properly!");
        }
    }
    
    public override void FacebookPostImage (string message, string imagePath)
    {
        if(!string.IsNullOrEmpty(this.facebookAppId)) {
            // A missing file posts nothing and raises no event. The bytes are read now, so a
            // delayed post sends the file contents as they were at call time.
            if(File.Exists( imagePath )) {
                byte[] bytes = File.ReadAllBytes( imagePath );
                if(IsSessionValid() && this.facebookLoginPublish) {
                    Facebook.instance.postImage( bytes, message, CompletionHandler );
                } else {
                    PostAfterPublishLogin(() => Facebook.instance.postImage( bytes, message, CompletionHandler ));
                }
            }
        } else {
            throw new Exception("SocialNetworkingManager is not initialized! Call Init method properly!");
        }
    }
    
    /// <summary>
    /// Passes imagePath straight to the plugin as the image link, so unlike the other overload it
    /// does no file check.
    /// </summary>
    public override void FacebookPostImage (string message, string link, string linkName, string imagePath, string caption)
    {
        if(!string.IsNullOrEmpty(this.facebookAppId)) {
            if(IsSessionValid() && this.facebookLoginPublish) {
                Facebook.instance.postMessageWithLinkAndLinkToImage(message, link, linkName, imagePath, caption, CompletionHandler );
            } else {
                PostAfterPublishLogin(() => Facebook.instance.postMessageWithLinkAndLinkToImage(message, link, linkName, imagePath, caption, CompletionHandler ));
            }
        } else {
            throw new Exception("SocialNetworkingManager is not initialized! Call Init method properly!");
        }
    }
    
    public override void FacebookPostMessage (string message)
    {
        if(!string.IsNullOrEmpty(this.facebookAppId)) {
            // A null or empty message is dropped without posting or raising any event.
            if(!string.IsNullOrEmpty(message)) {
                if(IsSessionValid() && this.facebookLoginPublish) {
                    Facebook.instance.postMessage( message, CompletionHandler );
                } else {
                    PostAfterPublishLogin(() => Facebook.instance.postMessage( message, CompletionHandler ));
                }
            }
        } else {
            throw new Exception("SocialNetworkingManager is not initialized! Call Init method properly!");
        }
    }
    
    public override void FacebookPostMessage (string message, string link, string linkName)
    {
        if(!string.IsNullOrEmpty(this.facebookAppId)) {
            if(!string.IsNullOrEmpty(message)) {
                if(IsSessionValid() && this.facebookLoginPublish) {
                    Facebook.instance.postMessageWithLink( message, link, linkName, CompletionHandler );
                } else {
                    PostAfterPublishLogin(() => Facebook.instance.postMessageWithLink( message, link, linkName, CompletionHandler ));
                }
            }
        } else {
            throw new Exception("SocialNetworkingManager is not initialized! Call Init method properly!");
        }
    }
    
    public override void FacebookPostLike (string objectLink)
    {
        if(!string.IsNullOrEmpty(this.facebookAppId)) {
            if(IsSessionValid() && this.facebookLoginPublish) {
                // Posts to the me/og.likes graph path with the given link as the liked object.
                Facebook.instance.post("me/og.likes", new Dictionary<string, object> { { "object", objectLink } }, CompletionHandler);
            } else {
                PostAfterPublishLogin(() => Facebook.instance.post("me/og.likes", new Dictionary<string, object> { { "object", objectLink } }, CompletionHandler));
            }
        } else {
            throw new Exception("SocialNetworkingManager is not initialized! Call Init method properly!");
        }
    }
    
    public override void TwitterLogin ()
    {
        if(!string.IsNullOrEmpty(this.twitterPublicKey) && !string.IsNullOrEmpty(this.twitterSecretKey)) {
            // Only when the plugin has signalled initialization can the dialog be shown at once.
            if(this.twitterInitialized) {
                TwitterAndroid.showLoginDialog();
            } else {
                // The one-shot handler shows the dialog after init completes and then removes
                // itself, so later initializations do not reopen it. EventTwitterInitialized is
                // added again because it removed itself after the earlier signal.
                Action handler = null;
                handler = delegate {
                    TwitterAndroid.showLoginDialog();
                    TwitterAndroidManager.twitterInitializedEvent -= handler;
                };
                TwitterAndroidManager.twitterInitializedEvent += EventTwitterInitialized;
                TwitterAndroidManager.twitterInitializedEvent += handler;
                TwitterAndroid.init( this.twitterPublicKey, this.twitterSecretKey );
            }
        } else {
            throw new Exception("SocialNetworkingManager is not initialized! Call Init method properly!");
        }
    }
    
    public override void TwitterLogout ()
    {
        if(!string.IsNullOrEmpty(this.twitterPublicKey) && !string.IsNullOrEmpty(this.twitterSecretKey)) {
            TwitterAndroid.logout();
            // Resetting the flag sends the next TwitterLogin through the init path.
            this.twitterInitialized = false;
        } else {
            throw new Exception("SocialNetworkingManager is not initialized! Call Init method properly!");
        }
    }
    
    public override bool TwitterIsLoggedIn ()
    {
        if(!string.IsNullOrEmpty(this.twitterPublicKey) && !string.IsNullOrEmpty(this.twitterSecretKey)) {
            return TwitterAndroid.isLoggedIn();
        } else {
            throw new Exception("SocialNetworkingManager is not initialized! Call Init method properly!");
        }
    }
    
    /// <summary>
    /// Once Twitter is initialized, this returns null.
    /// </summary>
    public override string TwitterLoggedInUserName ()
    {
        if(!string.IsNullOrEmpty(this.twitterPublicKey) && !string.IsNullOrEmpty(this.twitterSecretKey)) {
            return null;
        } else {
            throw new Exception("SocialNetworkingManager is not initialized! Call Init method properly!");
        }
    }
    
    public override void TwitterSendFollowUsRequest ()
    {
        if(!string.IsNullOrEmpty(this.twitterPublicKey) && !string.IsNullOrEmpty(this.twitterSecretKey)) {
            // Request parameters for the friendship-create call, built before the login check so
            // the delayed handler uses the same dictionary.
            Dictionary<string, string> dict = new Dictionary<string, string>();
            dict["follow"] = "true";
            dict["screen_name"] = "examplestudio";
            dict["user_id"] = "examplestudio";
            
            if(TwitterIsLoggedIn()) {
                TwitterAndroid.performRequest("post", "/1/friendships/create.json", dict);
            } else {
                // Only login success is subscribed. The handler runs once and removes itself. A
                // failed or cancelled login leaves it subscribed until a later success.
                Action<string> handler = null; 
                handler = delegate {
                    TwitterAndroid.performRequest("post", "/1/friendships/create.json", dict);
                    TwitterAndroidManager.loginDidSucceedEvent -= handler;
                };
                TwitterAndroidManager.loginDidSucceedEvent += handler;
                TwitterLogin();
            }
        } else {
            throw new Exception("SocialNetworkingManager is not initialized! Call Init method properly!");
        }
    }
    
    public override void TwitterPostMessage (string message)
    {
        if(!string.IsNullOrEmpty(this.twitterPublicKey) && !string.IsNullOrEmpty(this.twitterSecretKey)) {
            // When logged out, the message is captured by the handler and sent after the login
            // started below succeeds.
            if(TwitterIsLoggedIn()) {
                TwitterAndroid.postUpdate( message );
            } else {
                Action<string> handler = null; 
                handler = delegate {
                    TwitterAndroid.postUpdate( message );
                    TwitterAndroidManager.loginDidSucceedEvent -= handler;
                };
                TwitterAndroidManager.loginDidSucceedEvent += handler;
                TwitterLogin();
            }
        } else {
            throw new Exception("SocialNetworkingManager is not initialized! Call Init method properly!");
        }
    }
    
    public override void TwitterPostImage (string message, string imagePath)
    {
        if(!string.IsNullOrEmpty(this.twitterPublicKey) && !string.IsNullOrEmpty(this.twitterSecretKey)) {
            // A missing file posts nothing. The bytes are read before any login so the delayed
            // post sends the contents as of this call.
            if(File.Exists( imagePath )) {
                byte[] bytes = File.ReadAllBytes( imagePath );
                if(TwitterIsLoggedIn()) {
                    TwitterAndroid.postUpdateWithImage(message, bytes);
                } else {
                    Action<string> handler = null;
                    handler = delegate {
                        TwitterAndroid.postUpdateWithImage(message, bytes);
                        TwitterAndroidManager.loginDidSucceedEvent -= handler;
                    };
                    TwitterAndroidManager.loginDidSucceedEvent += handler;
                    TwitterLogin();
                }
            }
        } else {
            throw new Exception("SocialNetworkingManager is not initialized! Call Init method properly!");
        }
    }
    
    #endregion
    
    
    #region Events
    
    /// <summary>
    /// Both publish login handlers unsubscribe on either outcome; only a success sets the flag.
    /// </summary>
    private void EventFacebookPublishGranted()
    {
        // This is the only place the publish flag becomes true. It also removes both handlers
        // added by FacebookLogin(true).
        this.facebookLoginPublish = true;
        FacebookManager.loginSucceededEvent -= EventFacebookPublishGranted;
        FacebookManager.loginFailedEvent -= EventFacebookPublishRefused;
    }
    
    /// <summary>
    /// A failed or cancelled publish login only unsubscribes, leaving facebookLoginPublish
    /// unchanged.
    /// </summary>
    private void EventFacebookPublishRefused(string error)
    {
        FacebookManager.loginSucceededEvent -= EventFacebookPublishGranted;
        FacebookManager.loginFailedEvent -= EventFacebookPublishRefused;
    }
    
    /// <summary>
    /// Marks Twitter ready and removes itself, so each init call needs a fresh subscription, as
    /// Init and TwitterLogin add.
    /// </summary>
    private void EventTwitterInitialized()
    {
        this.twitterInitialized = true;
        TwitterAndroidManager.twitterInitializedEvent -= EventTwitterInitialized;
    }
    
    #endregion
    
    #region Internal Methods
    
    /// <summary>
    /// Only a null error counts as success. Any other string, even an empty one, is passed to
    /// EventFailed.
    /// </summary>
    private void CompletionHandler(string error, object result)
    {
        if(error == null) {
            this.eventSuccess();
        } else {
            this.eventFailed(error);
        }
    }
    
    #endregion
}
