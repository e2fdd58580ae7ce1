// Stands in for the Unity engine: Collision2D, the other side of a 2D collision.
namespace UnityEngine
{
    public class Collision2D
    {
        internal Collision2D(GameObject other) { gameObject = other; }

        public GameObject gameObject { get; }
        public Transform transform => gameObject.transform;
    }
}
