using UnityEngine;

/// <summary>
/// Loads the game's prefabs from Resources.
/// </summary>
public class DataLoadManager
{
    public GameObject LoadObject(string name, string folder)
    {
        Object prefab = Resources.Load(folder + name);
        return prefab == null ? null : (GameObject)Object.Instantiate(prefab);
    }
}
