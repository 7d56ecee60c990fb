/*
 * Reads the S Pen button through a Java utility class that the static constructor loads only on
 * Android Samsung builds; elsewhere GetButton returns false.
 */
using UnityEngine;

public class SPenInput : MonoBehaviour
{
    static readonly AndroidJavaObject _sPenClass;

    static SPenInput()
    {
        if (Application.platform != RuntimePlatform.Android)
            return;

        if (BuildSettings.PublishVersion != BundleVersion.Samsung)
            return;

        _sPenClass = new AndroidJavaClass("com.lansarix.utilities.SPenUtility");
    }

    public static bool GetButton()
    {
        // A null field means the Java class was never loaded.
        if (Application.platform != RuntimePlatform.Android || _sPenClass == null)
            return false;
        return _sPenClass.CallStatic<bool>("GetButton");
    }
}
