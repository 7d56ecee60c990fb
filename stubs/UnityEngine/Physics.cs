// Stand-in for the Unity engine (UnityEngine): colliders and raycasts against them (no physics simulation).
using System;
using System.Collections.Generic;

namespace UnityEngine;

public class Collider : Component
{
    public bool enabled { get; set; } = true;
    public virtual Bounds bounds => new Bounds(transform.position, Vector3.zero);
    /// <summary>
    /// A collider that does not override this is never hit by a ray here, and its bounds are a
    /// point at its position, while Unity tests each collider's real shape.
    /// </summary>
    internal virtual bool Intersect(Ray ray, out float distance) { distance = 0; return false; }
}

public sealed class BoxCollider : Collider
{
    public Vector3 center { get; set; }
    public Vector3 size { get; set; } = Vector3.one;

    public override Bounds bounds
    {
        get
        {
            var t = transform;
            var b = new Bounds(t.TransformPoint(center), Vector3.zero);
            var h = size * 0.5f;
            for (int i = 0; i < 8; i++)
                b.Encapsulate(t.TransformPoint(center + new Vector3((i & 1) == 0 ? -h.x : h.x, (i & 2) == 0 ? -h.y : h.y, (i & 4) == 0 ? -h.z : h.z)));
            return b;
        }
    }

    // Slab test in the box's local space; a box of zero thickness along an axis is still hit.
    internal override bool Intersect(Ray ray, out float distance)
    {
        distance = 0;
        var t = transform;
        var origin = t.InverseTransformPoint(ray.origin) - center;
        var dir = t.InverseTransformVector(ray.direction);
        var half = new Vector3(Math.Abs(size.x), Math.Abs(size.y), Math.Abs(size.z)) * 0.5f;
        float enter = float.NegativeInfinity, exit = float.PositiveInfinity;
        int axis = -1;
        for (int i = 0; i < 3; i++)
        {
            if (Math.Abs(dir[i]) < 1e-12f)
            {
                if (origin[i] < -half[i] || origin[i] > half[i]) return false;
                continue;
            }
            float t1 = (-half[i] - origin[i]) / dir[i], t2 = (half[i] - origin[i]) / dir[i];
            if (t1 > t2) (t1, t2) = (t2, t1);
            if (t1 > enter) { enter = t1; axis = i; }
            exit = Math.Min(exit, t2);
            if (enter > exit) return false;
        }
        if (axis < 0 || enter < 0) return false;
        distance = enter;
        return true;
    }
}

public sealed class SphereCollider : Collider
{
    public Vector3 center { get; set; }
    public float radius { get; set; } = 0.5f;

    float WorldRadius
    {
        get
        {
            var s = transform.lossyScale;
            return radius * Math.Max(Math.Abs(s.x), Math.Max(Math.Abs(s.y), Math.Abs(s.z)));
        }
    }

    public override Bounds bounds => new Bounds(transform.TransformPoint(center), Vector3.one * (2 * WorldRadius));

    internal override bool Intersect(Ray ray, out float distance)
    {
        distance = 0;
        var c = transform.TransformPoint(center);
        float r = WorldRadius;
        var m = ray.origin - c;
        float b = Vector3.Dot(m, ray.direction), cc = m.sqrMagnitude - r * r;
        if (cc < 0) return false; // the ray starts inside: not a hit, as in Unity
        float disc = b * b - cc;
        if (disc < 0 || b > 0) return false;
        distance = -b - MathF.Sqrt(disc);
        return true;
    }
}

public static class Physics
{
    public const int IgnoreRaycastLayer = 1 << 2;
    public const int DefaultRaycastLayers = ~IgnoreRaycastLayer;

    public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance, int layerMask)
    {
        var hits = RaycastAll(ray, maxDistance, layerMask);
        hitInfo = hits.Length > 0 ? hits[0] : default;
        return hits.Length > 0;
    }

    // Every enabled collider of an active scene object in the layer mask that the ray meets, nearest first.
    public static RaycastHit[] RaycastAll(Ray ray, float maxDistance, int layerMask)
    {
        ray.direction = ray.direction;
        var hits = new List<RaycastHit>();
        foreach (var go in Runtime.objects)
        {
            if ((layerMask & (1 << go.layer)) == 0 || !go.IsLive) continue;
            foreach (var c in go.components)
            {
                if (c is not Collider col || !col.enabled || !col.Intersect(ray, out var d) || d > maxDistance) continue;
                hits.Add(new RaycastHit { hitCollider = col, hitDistance = d, hitPoint = ray.GetPoint(d) });
            }
        }
        // Hits come back nearest first here, while Unity's RaycastAll gives no guaranteed order.
        hits.Sort((a, b) => a.distance.CompareTo(b.distance));
        return hits.ToArray();
    }
}
