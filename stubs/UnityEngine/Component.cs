// Stand-in for the Unity engine (UnityEngine): Component, Behaviour and MonoBehaviour (scripts, coroutines, invokes).
using System;
using System.Collections;
using System.Reflection;

namespace UnityEngine;

public class Component : Object
{
    internal GameObject go;

    public GameObject gameObject => go;
    public Transform transform => go?.transform;
    public string tag { get => go.tag; set => go.tag = value; }
    public bool CompareTag(string tag) => go.CompareTag(tag);

    public T GetComponent<T>() => go.GetComponent<T>();
    public Component GetComponent(Type type) => go.GetComponent(type);
    public T[] GetComponents<T>() => go.GetComponents<T>();
    public T GetComponentInChildren<T>() => go.GetComponentInChildren<T>();
    public T GetComponentInChildren<T>(bool includeInactive) => go.GetComponentInChildren<T>(includeInactive);
    public T[] GetComponentsInChildren<T>() => go.GetComponentsInChildren<T>();
    public T[] GetComponentsInChildren<T>(bool includeInactive) => go.GetComponentsInChildren<T>(includeInactive);
    public T GetComponentInParent<T>() => go.GetComponentInParent<T>();

    public void SendMessage(string methodName) => go.SendMessage(methodName);
    public void SendMessage(string methodName, object value) => go.SendMessage(methodName, value);
    public void SendMessage(string methodName, SendMessageOptions options) => go.SendMessage(methodName, options);
    public void SendMessage(string methodName, object value, SendMessageOptions options) => go.SendMessage(methodName, value, options);
    public void BroadcastMessage(string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver) => go.BroadcastMessage(methodName, value, options);
    public void SendMessageUpwards(string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver) => go.SendMessageUpwards(methodName, value, options);
}

public class Behaviour : Component
{
    internal bool enabledFlag = true;

    public bool enabled
    {
        get => enabledFlag;
        set
        {
            if (enabledFlag == value) return;
            enabledFlag = value;
            if (this is MonoBehaviour mb) Runtime.EnabledChanged(mb);
        }
    }

    public bool isActiveAndEnabled => enabledFlag && go != null && go.IsLive;
}

public class MonoBehaviour : Behaviour
{
    // Lifecycle: Awake has run; Start has run; OnEnable was sent and OnDisable not yet.
    internal bool awakened, started, enabledSent;

    public bool useGUILayout { get; set; } = true;

    public static void print(object message) => Debug.Log(message);

    public Coroutine StartCoroutine(IEnumerator routine)
    {
        if (routine == null) { Debug.LogError("StartCoroutine: the routine is null"); return null; }
        if (go == null || !go.IsLive)
        {
            Debug.LogError($"Coroutine couldn't be started because the the game object '{name}' is inactive!");
            return null;
        }
        var c = new Coroutine(this, routine);
        Runtime.coroutines.Add(c);
        c.Advance();
        return c;
    }

    public Coroutine StartCoroutine(string methodName) => StartCoroutine(methodName, null);

    public Coroutine StartCoroutine(string methodName, object value)
    {
        var m = Runtime.FindReceiver(GetType(), methodName, value);
        if (m == null || !typeof(IEnumerator).IsAssignableFrom(m.ReturnType))
        {
            Debug.LogError($"Coroutine '{methodName}' couldn't be started!");
            return null;
        }
        var routine = (IEnumerator)m.Invoke(this, m.GetParameters().Length == 0 ? null : new[] { value });
        var c = StartCoroutine(routine);
        if (c != null) c.methodName = methodName;
        return c;
    }

    public void StopCoroutine(Coroutine routine) { if (routine != null && ReferenceEquals(routine.owner, this)) routine.Stop(); }
    public void StopCoroutine(IEnumerator routine) => Runtime.StopCoroutines(c => ReferenceEquals(c.owner, this) && c.routine == routine);
    public void StopCoroutine(string methodName) => Runtime.StopCoroutines(c => ReferenceEquals(c.owner, this) && c.methodName == methodName);
    public void StopAllCoroutines() => Runtime.StopCoroutines(c => ReferenceEquals(c.owner, this));

    public void Invoke(string methodName, float time) => InvokeRepeating(methodName, time, 0f);
    public void InvokeRepeating(string methodName, float time, float repeatRate) =>
        Runtime.invokes.Add(new Runtime.Invocation { owner = this, method = methodName, due = Time.time + time, repeat = repeatRate });
    public void CancelInvoke() => Runtime.invokes.RemoveAll(i => ReferenceEquals(i.owner, this));
    public void CancelInvoke(string methodName) => Runtime.invokes.RemoveAll(i => ReferenceEquals(i.owner, this) && i.method == methodName);
    public bool IsInvoking(string methodName) => Runtime.invokes.Exists(i => ReferenceEquals(i.owner, this) && i.method == methodName);
}
