// Stand-in for the Unity engine (UnityEngine): Transform, the hierarchy and local/world position, rotation and scale.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine;

public enum Space { World, Self }

public class Transform : Component, IEnumerable
{
    internal Transform parentTransform;
    internal readonly List<Transform> children = new List<Transform>();
    Vector3 localPos;
    Quaternion localRot = Quaternion.identity;
    Vector3 localScl = Vector3.one;

    internal Transform() { }

    public Transform parent { get => parentTransform; set => SetParent(value, true); }

    public void SetParent(Transform parent, bool worldPositionStays)
    {
        if (ReferenceEquals(parent, null) || parent.destroyed) parent = null;
        if (ReferenceEquals(parent, parentTransform)) return;
        if (parent != null && parent.IsChildOf(this))
        {
            Debug.LogError($"Cannot make '{name}' a child of its own descendant '{parent.name}'");
            return;
        }
        bool wasLive = go.IsLive;
        Vector3 pos = position, scale = lossyScale;
        Quaternion rot = rotation;
        SetParentRaw(parent);
        if (worldPositionStays)
        {
            position = pos;
            rotation = rot;
            localScl = parent == null ? scale : Divide(scale, parent.lossyScale);
        }
        Runtime.LiveChanged(go, wasLive);
    }

    internal void SetParentRaw(Transform parent)
    {
        parentTransform?.children.Remove(this);
        parentTransform = parent;
        parent?.children.Add(this);
    }

    internal void CopyLocal(Transform from)
    {
        localPos = from.localPos;
        localRot = from.localRot;
        localScl = from.localScl;
    }

    public Transform root
    {
        get
        {
            var t = this;
            while (!ReferenceEquals(t.parentTransform, null)) t = t.parentTransform;
            return t;
        }
    }

    /// <summary>
    /// Enumerates a copy of the child list taken when the enumeration starts, so a child reparented
    /// or destroyed inside a foreach does not change that loop. Unity's enumerator reads the live
    /// child list by index instead.
    /// </summary>
    public IEnumerator GetEnumerator() => children.ToArray().GetEnumerator();

    // A direct child by name, or a '/'-separated path of names; inactive children count.
    public Transform Find(string name)
    {
        if (name == null) return null;
        var t = this;
        foreach (var part in name.Split('/'))
        {
            if (part.Length == 0) continue;
            t = t.children.Find(c => c.go.name == part);
            if (t == null) return null;
        }
        return t;
    }

    public bool IsChildOf(Transform parent)
    {
        for (var t = this; !ReferenceEquals(t, null); t = t.parentTransform)
            if (ReferenceEquals(t, parent)) return true;
        return false;
    }

    public Vector3 localPosition { get => localPos; set => localPos = value; }
    public Vector3 localScale { get => localScl; set => localScl = value; }
    public Vector3 localEulerAngles { get => localRot.eulerAngles; set => localRot = Quaternion.Euler(value); }

    public Vector3 position
    {
        get => parentTransform == null ? localPos : parentTransform.TransformPoint(localPos);
        set => localPos = parentTransform == null ? value : parentTransform.InverseTransformPoint(value);
    }

    public Quaternion rotation
    {
        get => parentTransform == null ? localRot : parentTransform.rotation * localRot;
        set => localRot = parentTransform == null ? value : Quaternion.Inverse(parentTransform.rotation) * value;
    }

    public Vector3 eulerAngles { get => rotation.eulerAngles; set => rotation = Quaternion.Euler(value); }
    /// <summary>
    /// Multiplies the local scales component by component up the parent chain and ignores every
    /// rotation. Unity derives lossyScale from the world rotation-and-scale matrix, so the two
    /// differ for a rotated child of a non-uniformly scaled parent. With parent scale (2,1,1) and a
    /// child turned 90° about z, this gives (2,1,1) and Unity gives about (1,2,1). TransformPoint
    /// and InverseTransformPoint inherit the same difference.
    /// </summary>
    public Vector3 lossyScale => parentTransform == null ? localScl : Vector3.Scale(parentTransform.lossyScale, localScl);

    public Vector3 forward { get => rotation * Vector3.forward; set => rotation = Quaternion.LookRotation(value); }
    public Vector3 right => rotation * Vector3.right;
    public Vector3 up => rotation * Vector3.up;

    public Vector3 TransformPoint(Vector3 point) => position + rotation * Vector3.Scale(lossyScale, point);
    public Vector3 InverseTransformPoint(Vector3 point) => Divide(Quaternion.Inverse(rotation) * (point - position), lossyScale);
    public Vector3 TransformDirection(Vector3 direction) => rotation * direction;
    public Vector3 InverseTransformVector(Vector3 vector) => Divide(Quaternion.Inverse(rotation) * vector, lossyScale);

    internal static Vector3 Divide(Vector3 a, Vector3 b) =>
        new Vector3(b.x == 0 ? 0 : a.x / b.x, b.y == 0 ? 0 : a.y / b.y, b.z == 0 ? 0 : a.z / b.z);

    public void LookAt(Transform target) => LookAt(target.position, Vector3.up);
    public void LookAt(Vector3 worldPosition) => LookAt(worldPosition, Vector3.up);

    public void LookAt(Vector3 worldPosition, Vector3 worldUp)
    {
        var dir = worldPosition - position;
        if (dir.sqrMagnitude > 1e-12f) rotation = Quaternion.LookRotation(dir, worldUp);
    }

    public void Rotate(Vector3 eulerAngles) => Rotate(eulerAngles, Space.Self);
    public void Rotate(float xAngle, float yAngle, float zAngle) => Rotate(new Vector3(xAngle, yAngle, zAngle), Space.Self);
    public void Rotate(Vector3 axis, float angle) => Rotate(axis, angle, Space.Self);

    public void Rotate(Vector3 eulerAngles, Space relativeTo)
    {
        var q = Quaternion.Euler(eulerAngles);
        if (relativeTo == Space.Self) localRot = localRot * q;
        else rotation = q * rotation;
    }

    public void Rotate(Vector3 axis, float angle, Space relativeTo)
    {
        var q = Quaternion.AngleAxis(angle, axis);
        if (relativeTo == Space.Self) localRot = localRot * q;
        else rotation = q * rotation;
    }

    public void RotateAround(Vector3 point, Vector3 axis, float angle)
    {
        var q = Quaternion.AngleAxis(angle, axis);
        position = point + q * (position - point);
        rotation = q * rotation;
    }

    public void Translate(Vector3 translation) => Translate(translation, Space.Self);
    public void Translate(float x, float y, float z) => Translate(new Vector3(x, y, z), Space.Self);
    public void Translate(Vector3 translation, Space relativeTo) =>
        position += relativeTo == Space.Self ? TransformDirection(translation) : translation;
}
