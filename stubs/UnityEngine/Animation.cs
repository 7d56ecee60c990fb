// Stand-in for the Unity engine (UnityEngine): Animation (clips that "play" for their length) and the legacy particle components as plain holders.
using System.Collections.Generic;

namespace UnityEngine;

public sealed class AnimationState
{
    public string name { get; internal set; }
    public float time { get; set; }
    public float speed { get; set; } = 1f;
    public float length { get; set; } = 1f;
    public float weight { get; set; } = 1f;
    public bool enabled { get; set; }
    public float normalizedTime { get => length > 0 ? time / length : 0f; set => time = value * length; }
}

// Every clip is a second long unless its state says otherwise; the frame loop advances the playing ones.
public sealed class Animation : Behaviour
{
    const string DefaultClip = "default";
    readonly Dictionary<string, AnimationState> states = new Dictionary<string, AnimationState>();

    public bool playAutomatically { get; set; } = true;
    public bool isPlaying { get { foreach (var s in states.Values) if (s.enabled) return true; return false; } }
    public bool IsPlaying(string name) => states.TryGetValue(name, out var s) && s.enabled;

    public AnimationState this[string name]
    {
        get
        {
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
        return true;
    }

    public void Stop() { foreach (var s in states.Values) { s.enabled = false; s.time = 0; } }
    public void Stop(string name) { if (states.TryGetValue(name, out var s)) { s.enabled = false; s.time = 0; } }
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
    public bool enabled { get; set; } = true;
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
    public Vector3 worldVelocity { get; set; }
    public Vector3 localVelocity { get; set; }
    public int particleCount => 0;
    public void Emit() { }
    public void Emit(int count) { }
    public void ClearParticles() { }
}

public sealed class ParticleAnimator : Component
{
    public Vector3 force { get; set; }
    public float sizeGrow { get; set; }
    public float damping { get; set; } = 1f;
    public bool autodestruct { get; set; }
    public bool doesAnimateColor { get; set; } = true;
}
