// Stand-in for the Unity engine (UnityEngine): Animation (clips that "play" for their length) and the legacy particle components as plain holders.
using System.Collections.Generic;

namespace UnityEngine;

public sealed class AnimationState
{
    public string name { get; internal set; }
    public float time { get; set; }
    public float speed { get; set; } = 1f;
    public float length { get; set; } = 1f;
    public bool enabled { get; set; }
}

// Every clip is a second long unless its state says otherwise; the frame loop advances the playing ones.
public sealed class Animation : Behaviour
{
    const string DefaultClip = "default";
    readonly Dictionary<string, AnimationState> states = new Dictionary<string, AnimationState>();

    public bool isPlaying { get { foreach (var s in states.Values) if (s.enabled) return true; return false; } }

    public AnimationState this[string name]
    {
        get
        {
            // An unknown name gives a new state here, unlike Unity, which returns null.
            if (!states.TryGetValue(name, out var s)) states[name] = s = new AnimationState { name = name };
            return s;
        }
    }

    public bool Play() => Play(DefaultClip);

    public bool Play(string animation)
    {
        foreach (var s in states.Values) s.enabled = false;
        var state = this[animation];
        state.time = 0;
        state.enabled = true;
        // Always true here, even for a clip never added; Unity returns false when the clip is
        // missing.
        return true;
    }

    public void Stop(string name) { if (states.TryGetValue(name, out var s)) { s.enabled = false; s.time = 0; } }
    /// <summary>
    /// Unity samples the states onto the object; this stub does nothing.
    /// </summary>
    public void Sample() { }

    internal void Advance(float deltaTime)
    {
        if (destroyed || !enabledFlag || !go.IsLive) return;
        foreach (var s in states.Values)
        {
            if (!s.enabled) continue;
            s.time += deltaTime * s.speed;
            if (s.time >= s.length || s.time < 0) { s.enabled = false; s.time = 0; }
        }
    }
}

public sealed class ParticleEmitter : Component
{
    public bool emit { get; set; } = true;
    public float minSize { get; set; } = 0.1f;
    public float maxSize { get; set; } = 0.1f;
    public float minEnergy { get; set; } = 3f;
    public float maxEnergy { get; set; } = 3f;
    public float minEmission { get; set; } = 50f;
    public float maxEmission { get; set; } = 50f;
    public float rndAngularVelocity { get; set; }
    public bool rndRotation { get; set; }
    public Vector3 rndVelocity { get; set; }
}

public sealed class ParticleAnimator : Component
{
    public Vector3 force { get; set; }
    public float sizeGrow { get; set; }
}
