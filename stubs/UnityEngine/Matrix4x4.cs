// Stand-in for UnityEngine.Matrix4x4 (the engine's transform matrix; only the affine part is kept).
namespace UnityEngine
{
    public struct Matrix4x4
    {
        // Row r, column c; the last row is always (0, 0, 0, 1).
        public float m00, m01, m02, m03;
        public float m10, m11, m12, m13;
        public float m20, m21, m22, m23;

        // Scale, then rotate, then move.
        public static Matrix4x4 TRS(Vector3 pos, Quaternion q, Vector3 s)
        {
            float[,] r = q.Matrix();
            Matrix4x4 m = new Matrix4x4();
            m.m00 = r[0, 0] * s.x; m.m01 = r[0, 1] * s.y; m.m02 = r[0, 2] * s.z; m.m03 = pos.x;
            m.m10 = r[1, 0] * s.x; m.m11 = r[1, 1] * s.y; m.m12 = r[1, 2] * s.z; m.m13 = pos.y;
            m.m20 = r[2, 0] * s.x; m.m21 = r[2, 1] * s.y; m.m22 = r[2, 2] * s.z; m.m23 = pos.z;
            return m;
        }

        // Transforms a direction: the translation is ignored.
        public Vector3 MultiplyVector(Vector3 v)
        {
            return new Vector3(
                m00 * v.x + m01 * v.y + m02 * v.z,
                m10 * v.x + m11 * v.y + m12 * v.z,
                m20 * v.x + m21 * v.y + m22 * v.z);
        }
    }
}
