/*
 * A pause-screen button that captures the screen, loads the image into a material and shows a
 * screen menu. The first tap starts a coroutine that deletes any old file, captures after the
 * frame ends, waits up to 300 frames for the file and then loads it as a texture. Later taps just
 * reopen the menu until the next pause clears screenshotCaptured. A pooled loading box shows while
 * a capture runs during pause and is removed on unpause, on load or failure, and on hibernate.
 */
using System.IO;
using UnityEngine;

public class BuildMenuButtonScreen : ButtonBase
{
	public Material imageScreen;
	
	bool screenshotCaptured = false;
	bool isCaptureInProgress = false;
    /// <summary>
    /// isActive is true between a pause event and the next unpause event.
    /// </summary>
    bool isActive = false;
	
	public GameObject LoadingTextbox;
	
	Container loadingTextbox;
	
	public string fileName = "screenshot.png";
	
	public override void WakeUp_DontCallMeManually()
	{
        base.WakeUp_DontCallMeManually();
        EventManager.GamePause += onGamePause;
        EventManager.GameUnpause += onGameUnpause;
	}
	
	public override void Hibernate_DontCallMeManually()
	{
        base.Hibernate_DontCallMeManually();
        hideLoadingMessage();
        EventManager.GamePause -= onGamePause;
        EventManager.GameUnpause -= onGameUnpause;
	}

    private void onGamePause()
    {
        isActive = true;
        screenshotCaptured = false;

        if (isCaptureInProgress)
        {
            showLoadingMessage();
        }
    }

    private void onGameUnpause()
    {
        isActive = false;
        hideLoadingMessage();
    }

	public void showLoadingMessage()
	{
        // Shows at most one box, and only while paused.
        if (loadingTextbox == null && isActive)
        {
            loadingTextbox = ObjectPool.Get(LoadingTextbox);
            loadingTextbox.WakeUp(new Vector3(Const.ScreenWidth * 0.5f, Const.ScreenHeight * 0.5f, 0.5f));
        }
	}
	
	public void hideLoadingMessage()
	{
		if (loadingTextbox != null)
		{
			loadingTextbox.ReturnToPool();
			loadingTextbox = null;
		}
	}
	
	protected override void Action()
	{
		myGUI.HideAllPauseMenus();
        myGUI.HUD.HidePauseLevelInfo();

		if (screenshotCaptured == true)
		{
			myGUI.ShowMenu("ScreenMenu");
		} 
		else if (isCaptureInProgress == false)
		{
			isCaptureInProgress = true;
			StartCoroutine(updateScreenshot(fileName));
		}
	}
	
	System.Collections.IEnumerator updateScreenshot(string filename)
	{
		string screenShotPath = string.Empty;
		// The Windows editor uses the bare file name; iPhone and Android prefix
		// persistentDataPath.
		if (Application.platform == RuntimePlatform.WindowsEditor)
		{
			screenShotPath = filename;
		}
		else if (Application.platform == RuntimePlatform.IPhonePlayer || Application.platform == RuntimePlatform.Android)
		{
			screenShotPath = Application.persistentDataPath + "/" + filename;
		}
		deleteScreenshotFile(screenShotPath);

		// Each step is awaited in order, so loading starts only after the capture wait ends.
		yield return StartCoroutine(takeScreenShot(filename));
		yield return StartCoroutine(Const.TextureFromFileAtPath("file://" + screenShotPath, textureLoaded, textureLoadFailed));
		// The flag clears even after a failed load, so another tap can retry.
		isCaptureInProgress = false;
	}
	
	void deleteScreenshotFile(string theFileName)
	{
		if (File.Exists(theFileName))
		{
			FileInfo fileInfo = new FileInfo(theFileName);
			fileInfo.Delete();
		}
	}
	
	System.Collections.IEnumerator takeScreenShot(string filename)
	{
		// Waiting for end of frame lets the current frame finish rendering before the capture.
		yield return new WaitForEndOfFrame();
		Application.CaptureScreenshot(filename);
		showLoadingMessage();
		
		string path = Application.persistentDataPath + "/" + filename;
		int frame = 0;
		// Polls up to 300 frames; if the file never appears, loading is still attempted.
		while( !File.Exists(path) && frame<300)
		{
			yield return null;
			frame++;
		}
	}
	
	public void textureLoaded(Texture2D texture)
	{
		if (texture != null)
		{
			// The old texture is destroyed before it is replaced, so repeated captures don't keep
			// earlier textures alive.
			if (imageScreen.mainTexture != null)
			{
                var tex = imageScreen.mainTexture as Texture2D;
				imageScreen.mainTexture = null;
                Destroy(tex);
			}
			imageScreen.mainTexture = texture;
			screenshotCaptured = true;
			hideLoadingMessage();
            // If the game was unpaused during the load, the texture is kept but the menu isn't
            // shown.
            if (isActive)
            {
                myGUI.ShowMenu("ScreenMenu");
            }
		}
	}

	public void textureLoadFailed(string error)
	{
		hideLoadingMessage();
		// On failure a native alert shows the error text, and screenshotCaptured stays false.
		EtceteraPluginManager.Instance.ShowAlertWithTitleMessageAndButtons(Strings.Get(2800), error, "OK", null, null);
	}
}
