// Stand-in for the Unity engine (UnityEngine): Component, Behaviour and MonoBehaviour (scripts, coroutines).
using System.Collections;

namespace UnityEngine;

public class Component : Object
{
    internal GameObject go;

    public GameObject gameObject => go;
    public Transform transform => go?.transform;

    public T GetComponent<T>() => go.GetComponent<T>();
    public T[] GetComponents<T>() => go.GetComponents<T>();
    public T GetComponentInChildren<T>() => go.GetComponentInChildren<T>();
    public T[] GetComponentsInChildren<T>() => go.GetComponentsInChildren<T>();
    public T[] GetComponentsInChildren<T>(bool includeInactive) => go.GetComponentsInChildren<T>(includeInactive);
    public T GetComponentInParent<T>() => go.GetComponentInParent<T>();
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
}

public class MonoBehaviour : Behaviour
{
    // Lifecycle: Awake has run; Start has run; OnEnable was sent and OnDisable not yet.
    internal bool awakened, started, enabledSent;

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

    public void StopAllCoroutines() => Runtime.StopCoroutines(c => ReferenceEquals(c.owner, this));
}
