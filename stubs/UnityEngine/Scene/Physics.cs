// 替身：Unity 引擎的 Physics、RaycastHit（非 Unity 源码，按本应用的调用写成；只对 BoxCollider 做射线检测）
namespace UnityEngine
{
    public struct RaycastHit
    {
        public Vector3 point { get; internal set; }
        public Vector3 normal { get; internal set; }
        public float distance { get; internal set; }
        public Collider collider { get; internal set; }
        /// <summary>
        /// Always the collider's own transform here; Unity gives the attached rigidbody's transform
        /// when there is one.
        /// </summary>
        public Transform transform { get { return collider != null ? collider.transform : null; } }
    }

    public static class Physics
    {
        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance, int layerMask)
        {
            return Raycast(ray.origin, ray.direction, out hitInfo, maxDistance, layerMask);
        }

        /// <summary>
        /// 最近的命中：场景里（不含载入的预制体资源）启用的、所在物体激活的、层在 layerMask 里的 BoxCollider（世界空间中的有向盒）。
        /// 起点在盒内的不算命中，同 Unity。
        /// </summary>
        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance, int layerMask)
        {
            hitInfo = new RaycastHit();
            Vector3 dir = direction.normalized;
            if (dir == Vector3.zero)
                return false;
            bool found = false;
            // Only BoxCollider instances are tested, so rays pass through every other collider
            // type in this stub, while Unity can hit any enabled collider on a layer in the mask.
            foreach (BoxCollider box in BoxCollider.All())
            {
                if (!box.enabled || !box.gameObject.activeInHierarchy || box.gameObject.m_IsAsset)
                    continue;
                if (((layerMask >> box.gameObject.layer) & 1) == 0)
                    continue;
                if (HitBox(box, origin, dir, out float dist, out Vector3 normal)
                    && dist <= maxDistance && (!found || dist < hitInfo.distance))
                {
                    found = true;
                    hitInfo = new RaycastHit
                    {
                        point = origin + dir * dist,
                        normal = normal,
                        distance = dist,
                        collider = box,
                    };
                }
            }
            return found;
        }

        /// <summary>盒的局部空间里做 slab 检测；dir 已归一，距离即世界距离</summary>
        static bool HitBox(BoxCollider box, Vector3 origin, Vector3 dir, out float dist, out Vector3 normal)
        {
            dist = 0f;
            normal = Vector3.zero;
            Transform t = box.transform;
            Vector3 s = t.lossyScale;
            if (Mathf.Abs(s.x) < 1e-9f || Mathf.Abs(s.y) < 1e-9f || Mathf.Abs(s.z) < 1e-9f)
                return false;
            Quaternion r = t.rotation;
            Quaternion inv = Quaternion.Inverse(r);
            Vector3 o = inv * (origin - t.position);
            Vector3 d = inv * dir;
            float[] oo = { o.x / s.x - box.center.x, o.y / s.y - box.center.y, o.z / s.z - box.center.z };
            float[] dd = { d.x / s.x, d.y / s.y, d.z / s.z };
            float[] half = { Mathf.Abs(box.size.x) * 0.5f, Mathf.Abs(box.size.y) * 0.5f, Mathf.Abs(box.size.z) * 0.5f };
            float tMin = float.NegativeInfinity;
            float tMax = float.PositiveInfinity;
            int axis = -1;
            float sign = 0f;
            for (int i = 0; i < 3; i++)
            {
                if (Mathf.Abs(dd[i]) < 1e-12f)
                {
                    if (oo[i] < -half[i] || oo[i] > half[i])
                        return false;
                    continue;
                }
                float t1 = (-half[i] - oo[i]) / dd[i];
                float t2 = (half[i] - oo[i]) / dd[i];
                if (t1 > t2)
                {
                    float tmp = t1; t1 = t2; t2 = tmp;
                }
                if (t1 > tMin)
                {
                    tMin = t1;
                    axis = i;
                    sign = dd[i] > 0 ? -1f : 1f;
                }
                if (t2 < tMax)
                    tMax = t2;
                if (tMin > tMax)
                    return false;
            }
            if (axis < 0 || tMin < 0f)
                return false;
            dist = tMin;
            Vector3 n = new Vector3(axis == 0 ? sign / s.x : 0f, axis == 1 ? sign / s.y : 0f, axis == 2 ? sign / s.z : 0f);
            normal = (r * n).normalized;
            return true;
        }
    }
}
