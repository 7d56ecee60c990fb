using UnityEngine;

/// <summary>
/// The orthographic camera that draws the menus and HUD: it sits on the scene object "CameraGUI",
/// which carries this component and the Camera. GUI world units are pixels of the 1024x768
/// reference screen, so the camera looks along +z at (512, 384) with orthographicSize 384.
/// </summary>
public class CameraGUI : MonoBehaviour
{
    private static CameraGUI _inst;

    private static CameraGUI Inst
    {
        get
        {
            if (_inst == null)
            {
                _inst = GameObject.Find("CameraGUI").GetComponent<CameraGUI>();
            }
            return _inst;
        }
    }

    /// <summary>
    /// The camera's orthographic size relative to half the reference screen height.
    /// </summary>
    public static float OrthoSizeScale
    {
        get { return Get().orthographicSize / (Const.ScreenHeight / 2f); }
    }

    private void Awake()
    {
        _inst = this;
    }

    /// <summary>
    /// The GUI camera, or null if the scene has none.
    /// </summary>
    public static Camera Get()
    {
        try
        {
            return Inst.gameObject.GetComponent<Camera>();
        }
        catch
        {
        }
        return null;
    }
}
