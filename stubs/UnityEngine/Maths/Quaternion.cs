// Stands in for the Unity engine: Quaternion, rotations (Unity's Euler order: z, then x, then y).
namespace UnityEngine
{
    public struct Quaternion
    {
        public float x;
        public float y;
        public float z;
        public float w;

        public Quaternion(float x, float y, float z, float w) { this.x = x; this.y = y; this.z = z; this.w = w; }

        public static Quaternion identity => new Quaternion(0, 0, 0, 1);

        /// <summary>Rotates about z, then x, then y (degrees): q = qy * qx * qz.</summary>
        public static Quaternion Euler(float x, float y, float z) =>
            AboutAxis(y, Vector3.up) * AboutAxis(x, Vector3.right) * AboutAxis(z, new Vector3(0, 0, 1));

        public static Quaternion Euler(Vector3 euler) => Euler(euler.x, euler.y, euler.z);

        private static Quaternion AboutAxis(float degrees, Vector3 axis)
        {
            double half = degrees * Mathf.Deg2Rad / 2;
            float s = (float)System.Math.Sin(half);
            return new Quaternion(axis.x * s, axis.y * s, axis.z * s, (float)System.Math.Cos(half));
        }

        /// <summary>Angles in degrees, each in [0, 360), from the z-x-y decomposition.</summary>
        public Vector3 eulerAngles
        {
            get
            {
                // Rotation matrix entries used by the decomposition of R = Ry * Rx * Rz.
                double m12 = 2 * (y * z - w * x);
                double m02 = 2 * (x * z + w * y);
                double m22 = 1 - 2 * (x * x + y * y);
                double m10 = 2 * (x * y + w * z);
                double m11 = 1 - 2 * (x * x + z * z);
                double angleX = System.Math.Asin(System.Math.Clamp(-m12, -1, 1));
                double angleY, angleZ;
                if (System.Math.Abs(m12) < 0.999999)
                {
                    angleY = System.Math.Atan2(m02, m22);
                    angleZ = System.Math.Atan2(m10, m11);
                }
                else
                {
                    // Gimbal lock: x is ±90, only y + z (or y - z) is defined; put it all in y.
                    double m00 = 1 - 2 * (y * y + z * z);
                    double m20 = 2 * (x * z - w * y);
                    angleY = System.Math.Atan2(-m20, m00);
                    angleZ = 0;
                }
                return new Vector3(Normalize(angleX), Normalize(angleY), Normalize(angleZ));
            }
        }

        private static float Normalize(double radians)
        {
            float degrees = (float)(radians * 180 / System.Math.PI) % 360f;
            if (degrees < 0) degrees += 360f;
            return degrees >= 360f ? 0 : degrees;
        }

        /// <summary>The shortest-arc rotation turning direction from into direction to.</summary>
        public static Quaternion FromToRotation(Vector3 from, Vector3 to)
        {
            Vector3 a = from.normalized, b = to.normalized;
            float dot = Vector3.Dot(a, b);
            if (dot < -0.999999f)
            {
                // Opposite: turn 180 degrees about any axis perpendicular to from.
                Vector3 axis = Vector3.Cross(Vector3.right, a);
                if (axis.magnitude < 1e-6f) axis = Vector3.Cross(Vector3.up, a);
                axis = axis.normalized;
                return new Quaternion(axis.x, axis.y, axis.z, 0);
            }
            Vector3 c = Vector3.Cross(a, b);
            return Normalized(new Quaternion(c.x, c.y, c.z, 1 + dot));
        }

        private static Quaternion Normalized(Quaternion q)
        {
            float length = (float)System.Math.Sqrt(q.x * q.x + q.y * q.y + q.z * q.z + q.w * q.w);
            return new Quaternion(q.x / length, q.y / length, q.z / length, q.w / length);
        }

        public static Quaternion Inverse(Quaternion q)
        {
            float norm = q.x * q.x + q.y * q.y + q.z * q.z + q.w * q.w;
            return new Quaternion(-q.x / norm, -q.y / norm, -q.z / norm, q.w / norm);
        }

        public static Quaternion operator *(Quaternion a, Quaternion b) => new Quaternion(
            a.w * b.x + a.x * b.w + a.y * b.z - a.z * b.y,
            a.w * b.y + a.y * b.w + a.z * b.x - a.x * b.z,
            a.w * b.z + a.z * b.w + a.x * b.y - a.y * b.x,
            a.w * b.w - a.x * b.x - a.y * b.y - a.z * b.z);

        public static Vector3 operator *(Quaternion q, Vector3 v)
        {
            // v + 2w(u x v) + 2u x (u x v), with u the vector part.
            Vector3 u = new Vector3(q.x, q.y, q.z);
            Vector3 t = 2 * Vector3.Cross(u, v);
            return v + q.w * t + Vector3.Cross(u, t);
        }
    }
}
