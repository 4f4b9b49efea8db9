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

    /// <summary>A particle effect by its number, as a prefab copy.</summary>
    public GameObject LoadParticleObject(string name)
    {
        return LoadObject(name, "ResDATA/PARTICLE/");
    }
}
