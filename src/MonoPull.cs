using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Pool of prefab copies by prefab name: Pop hands out an inactive copy, or a new one.
/// </summary>
public class MonoPull : MonoBehaviour
{
    public List<GameObject> prefabs;

    private Dictionary<string, List<GameObject>> pool;

    public void Init()
    {
        pool = new Dictionary<string, List<GameObject>>();
        foreach (var prefab in prefabs)
        {
            pool[prefab.name] = new List<GameObject>();
        }
    }

    public GameObject Pop(string name)
    {
        var copies = pool[name];
        var copy = copies.Find(item => item != null && !item.activeSelf);
        if (copy == null)
        {
            copy = Instantiate(prefabs.Find(prefab => prefab.name == name), transform);
            copies.Add(copy);
        }
        copy.SetActive(true);
        return copy;
    }
}
