// Stand-in for the Unity engine (not the engine): images, kept as their size only. Art is a
// blank placeholder: no pixels are kept.
namespace UnityEngine
{
    public class Texture : Object
    {
        public int width { get; protected set; }
        public int height { get; protected set; }
    }

    public class Texture2D : Texture
    {
        public Texture2D(int width, int height)
        {
            this.width = width;
            this.height = height;
        }
    }
}
