// Stands in for the Unity engine: HingeJoint2D and JointAngleLimits2D (plain state).
namespace UnityEngine
{
    public class HingeJoint2D : Component
    {
        public JointAngleLimits2D limits { get; set; }
    }

    public struct JointAngleLimits2D
    {
        public float min { get; set; }
        public float max { get; set; }
    }
}
