// Stand-in for the Unity engine (not the engine): the device. The screen is a phone's in
// portrait, 720 by 1280, as the game's layout assumes; a URL to open is logged, as this
// machine has no browser.
namespace UnityEngine
{
    public static class Application
    {
        public static void OpenURL(string url) { Debug.Log("Application.OpenURL: " + url); }
    }

    public static class Screen
    {
        public static int width { get { return 720; } }
        public static int height { get { return 1280; } }
    }
}
