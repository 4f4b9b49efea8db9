using UnityEngine;

/// <summary>
/// Keeps a particle effect's size with its object's scale. Particles are blank placeholders here,
/// so there is nothing to resize.
/// </summary>
public class ParticleScaler : MonoBehaviour
{
    public static void AddParticleScaler(GameObject obj)
    {
        obj.AddComponent<ParticleScaler>();
    }
}
