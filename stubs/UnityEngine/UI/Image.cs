// Stands in for the Unity engine: UI Image (the sprite shown).
namespace UnityEngine.UI
{
    public class Image : Component
    {
        public Sprite sprite { get; set; }
    }
}
