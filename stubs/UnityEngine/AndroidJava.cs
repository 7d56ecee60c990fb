// Stand-in for the Unity engine (UnityEngine): AndroidJavaObject and AndroidJavaClass, the Android
// Java bridge. No Java runs here: every call and static field read is recorded in CallLog and
// written with Debug.Log. Nothing calls back into the game (so BillingReq on
// "org.renbemex.MainActivity.AndroidInterface" never pays), except the Android side's exit dialog
// of "exitforct" and "exit": its OK sends "102" to OnCallback of the object the call names.
// Results: a string is "", an object is a new AndroidJavaObject named after the member that gave
// it (e.g. "com.unity3d.player.UnityPlayer.currentActivity"), anything else the type's default.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine;

public class AndroidJavaObject : IDisposable
{
    /// <summary>
    /// Stand-in only: every call made through the bridge, oldest first, e.g.
    /// "org.renbemex.MainActivity.AndroidInterface.BillingReq(com.unity3d.player.UnityPlayer.currentActivity, 4, Main)".
    /// </summary>
    public static readonly List<string> CallLog = new List<string>();

    private readonly string className;

    public AndroidJavaObject(string className)
    {
        this.className = className;
    }

    public ReturnType Call<ReturnType>(string methodName, params object[] args)
    {
        Record(methodName + "(" + Join(args) + ")");
        return Result<ReturnType>(methodName);
    }

    public void CallStatic(string methodName, params object[] args)
    {
        Record(methodName + "(" + Join(args) + ")");
        if (methodName == "exitforct" || methodName == "exit")
        {
            // The dialog is kept and answered as the Etcetera stand-in's native dialogs (the
            // Plugins assembly, which builds on this one).
            string receiver = args[1].ToString();
            Action confirmed = () => GameObject.Find(receiver)?.SendMessage("OnCallback", "102");
            Type.GetType("EtceteraAndroid, Plugins").GetMethod("showExitDialog").Invoke(null, new object[] { confirmed });
        }
    }

    public ReturnType CallStatic<ReturnType>(string methodName, params object[] args)
    {
        Record(methodName + "(" + Join(args) + ")");
        return Result<ReturnType>(methodName);
    }

    public FieldType GetStatic<FieldType>(string fieldName)
    {
        Record(fieldName);
        return Result<FieldType>(fieldName);
    }

    // No Java object is held here, so there is nothing to release.
    public void Dispose()
    {
    }

    public override string ToString()
    {
        return className;
    }

    private void Record(string member)
    {
        string call = className + "." + member;
        CallLog.Add(call);
        Debug.Log("[Android bridge stand-in] " + call);
    }

    private T Result<T>(string member)
    {
        if (typeof(T) == typeof(string))
            return (T)(object)"";
        if (typeof(T) == typeof(AndroidJavaObject))
            return (T)(object)new AndroidJavaObject(className + "." + member);
        return default(T);
    }

    private static string Join(object[] args)
    {
        return args == null ? "" : string.Join(", ", args.Select(a => a == null ? "null" : a.ToString()));
    }
}

public class AndroidJavaClass : AndroidJavaObject
{
    public AndroidJavaClass(string className) : base(className)
    {
    }
}
