// Stands in for the Unity engine: UI RawImage (the texture shown).
namespace UnityEngine.UI
{
    public class RawImage : Component
    {
        public Texture texture { get; set; }
    }
}
