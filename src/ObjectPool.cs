/*
 * Keeps, for each pooled prefab, a list of its inactive copies, and for each spawned copy the
 * prefab it came from. Spawn takes the last free copy or instantiates a new one. Recycle returns a
 * copy to its prefab's list only when that prefab has a pool; every other object is destroyed.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Pools of inactive copies of a prefab: Spawn takes one (or makes one), Recycle puts it back. Pooled
/// copies wait under a root that survives scene loads.
/// </summary>
public static class ObjectPool
{
    private static readonly Dictionary<GameObject, List<GameObject>> sPooled = new Dictionary<GameObject, List<GameObject>>();
    /// <summary>
    /// Maps each live copy back to its prefab, which is how Recycle finds the right list.
    /// </summary>
    private static readonly Dictionary<GameObject, GameObject> sSpawned = new Dictionary<GameObject, GameObject>();
    private static GameObject sRoot;

    private static Transform Root
    {
        get
        {
            if (sRoot == null)
            {
                sRoot = new GameObject("ObjectPool");
                Object.DontDestroyOnLoad(sRoot);
            }
            return sRoot.transform;
        }
    }

    public static void CreatePool(GameObject prefab, int initialSize)
    {
        // Calling CreatePool again for a pooled prefab does nothing; it neither grows nor shrinks
        // the pool.
        if (prefab == null || sPooled.ContainsKey(prefab))
        {
            return;
        }
        List<GameObject> list = new List<GameObject>();
        sPooled.Add(prefab, list);
        for (int i = 0; i < initialSize; i++)
        {
            GameObject go = Object.Instantiate(prefab);
            go.SetActive(false);
            go.transform.parent = Root;
            list.Add(go);
        }
    }

    public static GameObject Spawn(this GameObject prefab)
    {
        List<GameObject> list;
        GameObject go = null;
        if (sPooled.TryGetValue(prefab, out list))
        {
            // Pooled copies that Unity has destroyed compare equal to null and are dropped before
            // one is taken.
            list.RemoveAll(g => g == null);
            if (list.Count > 0)
            {
                go = list[list.Count - 1];
                list.RemoveAt(list.Count - 1);
            }
        }
        if (go == null)
        {
            go = Object.Instantiate(prefab);
        }
        // A spawned copy leaves the pool root and sits at the scene's top level.
        go.transform.parent = null;
        go.SetActive(true);
        sSpawned[go] = prefab;
        return go;
    }

    public static void Recycle(this GameObject go)
    {
        GameObject prefab;
        if (go == null)
        {
            return;
        }
        // A copy of a prefab without a pool, or an object Spawn never made, is destroyed instead.
        if (sSpawned.TryGetValue(go, out prefab) && sPooled.ContainsKey(prefab))
        {
            sSpawned.Remove(go);
            go.SetActive(false);
            go.transform.parent = Root;
            sPooled[prefab].Add(go);
        }
        else
        {
            Object.Destroy(go);
        }
    }

    public static void Recycle(this Component component)
    {
        component.gameObject.Recycle();
    }
}
