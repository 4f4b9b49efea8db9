// Stand-in for the Unity engine (not the engine): components the game only finds and switches on
// or off. No physics and no animation system: a collider is only the flag that lets an NGUI
// object take clicks, an animator only its enabled flag.
namespace UnityEngine
{
    public class Collider : Component
    {
        public bool enabled = true;
    }

    public class BoxCollider : Collider { }

    public class Animator : Behaviour { }
}
