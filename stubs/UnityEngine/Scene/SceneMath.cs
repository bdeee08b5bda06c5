// 替身：Unity 引擎里相机、碰撞体、渲染器共用的空间换算（非 Unity 源码，按本应用的调用写成）
namespace UnityEngine
{
    /// <summary>
    /// 四元数旋转、局部到世界的点换算和包围盒，只供 Scene 下的替身用。
    /// </summary>
    internal static class SceneMath
    {
        /// <summary>v 按 q 旋转</summary>
        public static Vector3 Rotate(Quaternion q, Vector3 v)
        {
            // v' = v + 2w(u×v) + 2u×(u×v)
            float cx = q.y * v.z - q.z * v.y;
            float cy = q.z * v.x - q.x * v.z;
            float cz = q.x * v.y - q.y * v.x;
            float ccx = q.y * cz - q.z * cy;
            float ccy = q.z * cx - q.x * cz;
            float ccz = q.x * cy - q.y * cx;
            return new Vector3(
                v.x + 2f * (q.w * cx + ccx),
                v.y + 2f * (q.w * cy + ccy),
                v.z + 2f * (q.w * cz + ccz));
        }

        /// <summary>v 按 q 的逆旋转</summary>
        public static Vector3 InverseRotate(Quaternion q, Vector3 v)
        {
            return Rotate(new Quaternion(-q.x, -q.y, -q.z, q.w), v);
        }

        public static Vector3 Mul(Vector3 a, Vector3 b)
        {
            return new Vector3(a.x * b.x, a.y * b.y, a.z * b.z);
        }

        public static Vector3 Normalize(Vector3 v)
        {
            float m = Mathf.Sqrt(v.x * v.x + v.y * v.y + v.z * v.z);
            return m > 1e-12f ? new Vector3(v.x / m, v.y / m, v.z / m) : new Vector3(0f, 0f, 0f);
        }

        /// <summary>局部点到世界（位置、旋转、lossyScale，不含切变）</summary>
        public static Vector3 LocalToWorld(Transform t, Vector3 p)
        {
            return t.position + Rotate(t.rotation, Mul(t.lossyScale, p));
        }

        /// <summary>局部盒（中心、尺寸）在世界里的轴对齐包围盒</summary>
        public static Bounds WorldBounds(Transform t, Vector3 center, Vector3 size)
        {
            Vector3 min = new Vector3(float.MaxValue, float.MaxValue, float.MaxValue);
            Vector3 max = new Vector3(float.MinValue, float.MinValue, float.MinValue);
            for (int i = 0; i < 8; i++)
            {
                Vector3 c = new Vector3(
                    center.x + size.x * ((i & 1) == 0 ? -0.5f : 0.5f),
                    center.y + size.y * ((i & 2) == 0 ? -0.5f : 0.5f),
                    center.z + size.z * ((i & 4) == 0 ? -0.5f : 0.5f));
                Vector3 w = LocalToWorld(t, c);
                min = new Vector3(Mathf.Min(min.x, w.x), Mathf.Min(min.y, w.y), Mathf.Min(min.z, w.z));
                max = new Vector3(Mathf.Max(max.x, w.x), Mathf.Max(max.y, w.y), Mathf.Max(max.z, w.z));
            }
            return new Bounds((min + max) * 0.5f, max - min);
        }
    }
}
