// Stands in for the Unity engine: TextAsset, a resource file's bytes.
namespace UnityEngine
{
    public class TextAsset : Object
    {
        internal TextAsset(byte[] bytes) { this.bytes = bytes; }

        public byte[] bytes { get; }
    }
}
