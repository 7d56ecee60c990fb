// Stand-in for the Unity engine (UnityEngine): Mathf, Random, Color, Rect, Ray, RaycastHit and Bounds.
using System;

namespace UnityEngine;

public static class Mathf
{
    public const float Deg2Rad = MathF.PI / 180f;
    public const float Rad2Deg = 180f / MathF.PI;

    public static float Abs(float f) => Math.Abs(f);
    public static float Min(float a, float b) => a < b ? a : b;
    public static int Min(int a, int b) => a < b ? a : b;
    public static float Max(float a, float b) => a > b ? a : b;
    public static int Max(int a, int b) => a > b ? a : b;
    public static float Clamp(float value, float min, float max) => value < min ? min : value > max ? max : value;
    public static float Clamp01(float value) => Clamp(value, 0f, 1f);
    public static float Floor(float f) => MathF.Floor(f);
    public static int FloorToInt(float f) => (int)MathF.Floor(f);
    public static float Round(float f) => MathF.Round(f, MidpointRounding.ToEven);
    public static float Sin(float f) => MathF.Sin(f);
    public static float Tan(float f) => MathF.Tan(f);
    public static float Lerp(float a, float b, float t) => a + (b - a) * Clamp01(t);
}

public static class Random
{
    static System.Random rng = new System.Random();

    // [0, 1], both ends included.
    public static float value => (float)(rng.Next(0, int.MaxValue) / (double)(int.MaxValue - 1));
    public static float Range(float min, float max) => min + (max - min) * value;
    public static int Range(int min, int max) => max <= min ? min : rng.Next(min, max);
}

public struct Color : IEquatable<Color>
{
    public float r, g, b, a;

    public Color(float r, float g, float b, float a) { this.r = r; this.g = g; this.b = b; this.a = a; }
    public Color(float r, float g, float b) : this(r, g, b, 1f) { }

    public static Color red => new Color(1, 0, 0);
    public static Color white => new Color(1, 1, 1);
    public static Color yellow => new Color(1, 0.92156863f, 0.015686275f);

    public static Color Lerp(Color a, Color b, float t) => LerpUnclamped(a, b, Mathf.Clamp01(t));
    public static Color LerpUnclamped(Color a, Color b, float t) =>
        new Color(a.r + (b.r - a.r) * t, a.g + (b.g - a.g) * t, a.b + (b.b - a.b) * t, a.a + (b.a - a.a) * t);

    public static Color operator +(Color a, Color b) => new Color(a.r + b.r, a.g + b.g, a.b + b.b, a.a + b.a);
    public static Color operator /(Color a, float b) => new Color(a.r / b, a.g / b, a.b / b, a.a / b);
    public static bool operator ==(Color lhs, Color rhs)
    {
        float dr = lhs.r - rhs.r, dg = lhs.g - rhs.g, db = lhs.b - rhs.b, da = lhs.a - rhs.a;
        return dr * dr + dg * dg + db * db + da * da < 1e-10f;
    }
    public static bool operator !=(Color lhs, Color rhs) => !(lhs == rhs);

    public bool Equals(Color other) => r.Equals(other.r) && g.Equals(other.g) && b.Equals(other.b) && a.Equals(other.a);
    public override bool Equals(object other) => other is Color c && Equals(c);
    public override int GetHashCode() => HashCode.Combine(r, g, b, a);
}

public struct Rect
{
    float xValue, yValue, widthValue, heightValue;

    public Rect(float x, float y, float width, float height) { xValue = x; yValue = y; widthValue = width; heightValue = height; }

    public float x { get => xValue; set => xValue = value; }
    public float y { get => yValue; set => yValue = value; }
    public float width { get => widthValue; set => widthValue = value; }
    public float height { get => heightValue; set => heightValue = value; }
}

public struct Ray
{
    Vector3 originValue, directionValue;

    public Ray(Vector3 origin, Vector3 direction) { originValue = origin; directionValue = direction.normalized; }

    public Vector3 origin { get => originValue; set => originValue = value; }
    public Vector3 direction { get => directionValue; set => directionValue = value.normalized; }
    public Vector3 GetPoint(float distance) => originValue + directionValue * distance;
}

public struct RaycastHit
{
    internal Collider hitCollider;
    internal Vector3 hitPoint;
    internal float hitDistance;

    public Collider collider => hitCollider;
    public Vector3 point { get => hitPoint; set => hitPoint = value; }
    public float distance { get => hitDistance; set => hitDistance = value; }
}

public struct Bounds
{
    Vector3 centerValue, extentsValue;

    public Bounds(Vector3 center, Vector3 size) { centerValue = center; extentsValue = size * 0.5f; }

    public Vector3 center { get => centerValue; set => centerValue = value; }
    public Vector3 min => centerValue - extentsValue;
    public Vector3 max => centerValue + extentsValue;

    public void Encapsulate(Vector3 point)
    {
        Vector3 lo = Vector3.Min(min, point), hi = Vector3.Max(max, point);
        centerValue = (lo + hi) * 0.5f;
        extentsValue = (hi - lo) * 0.5f;
    }
}
