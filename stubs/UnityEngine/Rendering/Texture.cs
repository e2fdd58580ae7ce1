// Stands in for the Unity engine: Texture and RenderTexture (plain state, nothing is drawn).
namespace UnityEngine
{
    public class Texture : Object
    {
        protected Texture() { }
    }

    public class RenderTexture : Texture
    {
        public int width { get; set; }
        public int height { get; set; }
        public int depth { get; set; }

        public RenderTexture(int width, int height, int depth)
        {
            this.width = width;
            this.height = height;
            this.depth = depth;
        }
    }
}
