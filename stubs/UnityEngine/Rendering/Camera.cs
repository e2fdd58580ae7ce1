// Stands in for the Unity engine: Camera (a perspective camera's state; nothing is rendered).
namespace UnityEngine
{
    public class Camera : Behaviour
    {
        // The screen the point conversion assumes: 1080 pixels high, as wide as the aspect makes it.
        private const float ScreenHeight = 1080f;

        public float fieldOfView { get; set; } = 60f;
        public float aspect { get; set; } = 16f / 9f;
        public RenderTexture targetTexture { get; set; }

        /// <summary>
        /// A screen point (pixels, z = distance in front of the camera) to world space, for a
        /// perspective camera looking along its transform's forward (+z).
        /// </summary>
        public Vector3 ScreenToWorldPoint(Vector3 position)
        {
            float halfHeight = position.z * Mathf.Tan(fieldOfView * Mathf.Deg2Rad / 2);
            float screenWidth = ScreenHeight * aspect;
            Vector3 local = new Vector3(
                (position.x / screenWidth * 2 - 1) * halfHeight * aspect,
                (position.y / ScreenHeight * 2 - 1) * halfHeight,
                position.z);
            return transform.position + transform.rotation * local;
        }
    }
}
