// Stand-in for the pool of an outside particle-effects package (CFX_SpawnSystem), used by CrashParticles.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

/// <summary>
/// Hands back an inactive instance made earlier from a template, else a new one.
/// </summary>
public static class CFX_SpawnSystem
{
    private static readonly Dictionary<GameObject, List<GameObject>> pools = new Dictionary<GameObject, List<GameObject>>();

    public static GameObject GetNextObject(GameObject template, bool activate)
    {
        if (!pools.TryGetValue(template, out var pool))
            pools[template] = pool = new List<GameObject>();
        var instance = pool.FirstOrDefault(o => !o.activeSelf);
        if (instance == null)
        {
            instance = Object.Instantiate(template);
            pool.Add(instance);
        }
        if (activate)
            instance.SetActive(true);
        return instance;
    }
}
