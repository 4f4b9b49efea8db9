// Stand-in for the Unity engine (not the engine): the editor's marks on a script's fields.
using System;

namespace UnityEngine
{
    /// <summary>Keeps a public field out of the editor's inspector; no effect here.</summary>
    [AttributeUsage(AttributeTargets.Field)]
    public sealed class HideInInspector : Attribute { }
}
