// Stand-in for the Unity engine (not the engine): a download from a URL. This machine reaches no
// web server: the stand-in serves the web server's files from the WebRes/ folder beside the
// program (the URL's path under it, whatever the host), at once; a path with no file gives empty
// text. Pictures are a blank placeholder.
using System;
using System.IO;

namespace UnityEngine
{
    public class WWW
    {
        public static string Root = Path.Combine(AppContext.BaseDirectory, "WebRes");

        readonly string m_Text;

        public WWW(string url)
        {
            string file = Path.Combine(Root, new Uri(url).AbsolutePath.TrimStart('/'));
            m_Text = File.Exists(file) ? File.ReadAllText(file) : string.Empty;
        }

        public bool isDone { get { return true; } }

        /// <summary>Nothing is held: the file was read at once.</summary>
        public void Dispose() { }

        public string text { get { return m_Text; } }

        /// <summary>Null: the blank placeholder counts as loaded.</summary>
        public string error { get { return null; } }

        /// <summary>The downloaded image: the blank placeholder, of no size.</summary>
        public Texture2D texture { get { return m_Texture; } }

        readonly Texture2D m_Texture = new Texture2D(0, 0);
    }
}
