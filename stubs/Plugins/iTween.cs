// Stand-in for the iTween tweening library: Hash, MoveTo and Stop, as the game calls them.
// MoveTo adds an iTween component to the target that moves it over time in Update and then sends
// the oncomplete message. Hash keys honoured: position (Vector3, Vector2 or Transform), islocal,
// time (default 1 s), delay, easetype (EaseType or its name; any other name, or none, eases in
// and out), ignoretimescale (unscaled frame time), oncomplete, oncompletetarget (default: the
// target), oncompleteparams, onupdate, onupdatetarget, onupdateparams.
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class iTween : MonoBehaviour
{
    public enum EaseType { easeInQuad, easeOutQuad, linear }

    private static readonly List<iTween> running = new List<iTween>();

    private GameObject target;
    private Vector3 from, to;
    private bool isLocal, ignoreTimeScale, started, stopped;
    private float time, delay, elapsed;
    private EaseType? ease;     // null: any other name, eased in and out
    private string onComplete, onUpdate;
    private GameObject onCompleteTarget, onUpdateTarget;
    private object onCompleteParams, onUpdateParams;

    /// <summary>Key/value pairs to a Hashtable: Hash("position", p, "time", 1f).</summary>
    public static Hashtable Hash(params object[] args)
    {
        var hash = new Hashtable();
        if (args.Length % 2 != 0)
            Debug.LogError("iTween.Hash: odd number of arguments, the last one is ignored");
        for (int i = 0; i + 1 < args.Length; i += 2)
            hash[args[i]] = args[i + 1];
        return hash;
    }

    /// <summary>Moves target to args["position"]; replaces any tween already running on it.</summary>
    public static void MoveTo(GameObject target, Hashtable args)
    {
        if (target == null)
            return;
        Stop(target);
        iTween tween = target.AddComponent<iTween>();
        tween.Setup(target, args);
        running.Add(tween);
    }

    /// <summary>Ends every running tween, without oncomplete.</summary>
    public static void Stop()
    {
        foreach (iTween tween in running.ToArray())
            tween.Kill();
        running.Clear();
    }

    /// <summary>Ends the tweens running on target, without oncomplete.</summary>
    public static void Stop(GameObject target)
    {
        // Tweens whose object was destroyed (it compares equal to null) are dropped on the way.
        foreach (iTween tween in running.ToArray())
            if (tween.target == target || tween.target == null)
                tween.Kill();
    }

    private void Setup(GameObject tweenTarget, Hashtable args)
    {
        target = tweenTarget;
        isLocal = Flag(args["islocal"]);
        ignoreTimeScale = Flag(args["ignoretimescale"]);
        object position = args["position"];
        if (position is Transform)
            to = isLocal ? ((Transform)position).localPosition : ((Transform)position).position;
        else if (position is Vector2)
            to = (Vector2)position;
        else if (position is Vector3)
            to = (Vector3)position;
        else
            Debug.LogError("iTween.MoveTo: no position given for " + tweenTarget.name);
        time = Number(args["time"], 1f);
        delay = Number(args["delay"], 0f);
        ease = Ease(args["easetype"]);
        onComplete = args["oncomplete"] as string;
        onCompleteTarget = args["oncompletetarget"] as GameObject ?? tweenTarget;
        onCompleteParams = args["oncompleteparams"];
        onUpdate = args["onupdate"] as string;
        onUpdateTarget = args["onupdatetarget"] as GameObject ?? tweenTarget;
        onUpdateParams = args["onupdateparams"];
    }

    private void Update()
    {
        if (stopped)
            return;
        if (!running.Contains(this))
            running.Add(this);      // a copy made by Instantiate while tweening
        elapsed += ignoreTimeScale ? Time.unscaledDeltaTime : Time.deltaTime;
        if (elapsed < delay)
            return;
        if (!started)
        {
            from = isLocal ? transform.localPosition : transform.position;
            started = true;
        }
        float t = time > 0f ? Mathf.Clamp01((elapsed - delay) / time) : 1f;
        Place(t >= 1f ? to : from + (to - from) * Eased(t));
        Send(onUpdateTarget, onUpdate, onUpdateParams);
        if (t >= 1f)
        {
            Kill();
            Send(onCompleteTarget, onComplete, onCompleteParams);
        }
    }

    private void Place(Vector3 position)
    {
        if (isLocal)
            transform.localPosition = position;
        else
            transform.position = position;
    }

    private float Eased(float t)
    {
        switch (ease)
        {
            case EaseType.linear: return t;
            case EaseType.easeInQuad: return t * t;
            case EaseType.easeOutQuad: return t * (2f - t);
            default: return t < 0.5f ? 2f * t * t : 1f - 2f * (1f - t) * (1f - t);
        }
    }

    private void Kill()
    {
        stopped = true;
        running.Remove(this);
        if (this != null)
            Destroy(this);
    }

    private static void Send(GameObject receiver, string message, object parameter)
    {
        if (string.IsNullOrEmpty(message) || receiver == null)
            return;
        if (parameter != null)
            receiver.SendMessage(message, parameter, SendMessageOptions.DontRequireReceiver);
        else
            receiver.SendMessage(message, SendMessageOptions.DontRequireReceiver);
    }

    private static bool Flag(object value)
    {
        return value is bool && (bool)value;
    }

    private static float Number(object value, float fallback)
    {
        return value == null ? fallback : Convert.ToSingle(value);
    }

    private static EaseType? Ease(object value)
    {
        if (value is EaseType)
            return (EaseType)value;
        EaseType parsed;
        if (value is string && Enum.TryParse((string)value, out parsed))
            return parsed;
        return null;
    }
}
