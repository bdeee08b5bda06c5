// 替身：Unity 引擎的 Collider、BoxCollider（非 Unity 源码，按本应用的调用写成）
using System.Collections.Generic;

namespace UnityEngine
{
    public class Collider : Component
    {
        public bool enabled = true;

        /// <summary>世界空间的轴对齐包围盒</summary>
        public virtual Bounds bounds
        {
            // Colliders other than BoxCollider get a zero-size box at their position here, while
            // Unity uses each collider's real shape.
            get { return new Bounds(transform.position, Vector3.zero); }
        }
    }

    public class BoxCollider : Collider
    {
        static readonly List<BoxCollider> s_All = new List<BoxCollider>();

        public Vector3 center = Vector3.zero;
        public Vector3 size = Vector3.one;

        public BoxCollider()
        {
            s_All.Add(this);
        }

        public override Bounds bounds
        {
            get { return SceneMath.WorldBounds(transform, center, size); }
        }

        /// <summary>现存（未销毁）的全部 BoxCollider，供 Physics 用</summary>
        internal static List<BoxCollider> All()
        {
            s_All.RemoveAll(b => b == null);
            return new List<BoxCollider>(s_All);
        }
    }
}
