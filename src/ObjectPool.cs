using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Pool of prefab copies: hands out the Container of a copy of a prefab, reusing copies that were
/// given back. Copies are scene objects; those destroyed with their scene are forgotten. An
/// ObjectPoolLimiter in the scene caps how many copies of its prefab are kept for reuse.
/// </summary>
public static class ObjectPool
{
    private static readonly Dictionary<GameObject, List<Container>> _pooled = new Dictionary<GameObject, List<Container>>();

    private static Transform _dummy;
    private static Transform _unusedObjects;

    /// <summary>
    /// A copy of prefab that is not alive yet: a pooled one if there is one, else a new one whose
    /// components have run Init.
    /// </summary>
    public static Container Get(GameObject prefab)
    {
        List<Container> pooled;
        if (_pooled.TryGetValue(prefab, out pooled))
        {
            // Copies destroyed with an earlier scene compare equal to null.
            pooled.RemoveAll(c => c == null);
            if (pooled.Count > 0)
            {
                Container container = pooled[pooled.Count - 1];
                pooled.RemoveAt(pooled.Count - 1);
                container.InPool = false;
                container.myTransform.parent = null;
                return container;
            }
        }

        GameObject copy = Object.Instantiate<GameObject>(prefab);
        Container created = copy.GetComponent<Container>() ?? copy.AddComponent<Container>();
        created.Setup(prefab);
        return created;
    }

    /// <summary>
    /// Takes back a hibernated copy: it is parked (see Container.InPool) under the GUI's
    /// "UnusedObjects"; past its prefab's limit it is destroyed after the limiter's TimeInterval
    /// instead.
    /// </summary>
    internal static void Return(Container container)
    {
        GameObject prefab = container.Prefab;
        List<Container> pooled;
        if (!_pooled.TryGetValue(prefab, out pooled))
        {
            pooled = new List<Container>();
            _pooled.Add(prefab, pooled);
        }
        pooled.RemoveAll(c => c == null);

        if (_unusedObjects == null)
        {
            GameObject unused = GameObject.Find("UnusedObjects");
            _unusedObjects = unused != null ? unused.transform : null;
        }
        container.myTransform.parent = _unusedObjects;
        container.InPool = true;

        ObjectPoolLimiter limiter = FindLimiter(prefab);
        if (limiter != null && pooled.Count >= limiter.LimitedTo)
        {
            Object.Destroy(container.myGameObject, limiter.TimeInterval);
            return;
        }
        pooled.Add(container);
    }

    private static ObjectPoolLimiter FindLimiter(GameObject prefab)
    {
        foreach (ObjectPoolLimiter limiter in Object.FindObjectsOfType<ObjectPoolLimiter>())
        {
            if (limiter.objectPrefab == prefab)
            {
                return limiter;
            }
        }
        return null;
    }

    /// <summary>
    /// A scratch transform, shared by all callers, to use as an anchor or a look-at point.
    /// </summary>
    public static Transform GetDummy()
    {
        if (_dummy == null)
        {
            _dummy = new GameObject("ObjectPoolDummy").transform;
        }
        return _dummy;
    }
}
