// Stand-in for the Unity engine (not the engine): the namespace UnityEngine.EventSystems, which
// a game file imports without using any of its types. A namespace exists in a compiled library
// only through a type in it, hence the one below, which is of no use else.
namespace UnityEngine.EventSystems
{
    static class NamespaceMark { }
}
