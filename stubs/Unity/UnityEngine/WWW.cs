// Stand-in for the Unity engine (not the engine): a download from a URL. This machine reaches no
// web server: a download is done at once and gives a blank placeholder, empty text.
namespace UnityEngine
{
    public class WWW
    {
        public WWW(string url) { }

        public bool isDone { get { return true; } }

        public string text { get { return string.Empty; } }

        /// <summary>Null: the blank placeholder counts as loaded.</summary>
        public string error { get { return null; } }

        /// <summary>The downloaded image: the blank placeholder, of no size.</summary>
        public Texture2D texture { get { return m_Texture; } }

        readonly Texture2D m_Texture = new Texture2D(0, 0);
    }
}
