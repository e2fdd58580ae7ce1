// Stands in for the Unity engine: Sprite (the art itself is missing; a sprite is just a named object).
namespace UnityEngine
{
    public sealed class Sprite : Object
    {
        private Sprite() { }

        /// <summary>A blank placeholder sprite (Resources hands these out for art requests).</summary>
        internal static Sprite CreateBlank(string name) => new Sprite { name = name };
    }
}
