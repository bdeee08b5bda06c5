// 替身：Unity 引擎里碰撞体、渲染器共用的包围盒换算（非 Unity 源码，按本应用的调用写成）
namespace UnityEngine
{
    internal static class SceneMath
    {
        /// <summary>局部盒（中心、尺寸）八个角换到世界后的轴对齐包围盒</summary>
        public static Bounds WorldBounds(Transform t, Vector3 center, Vector3 size)
        {
            Bounds b = new Bounds(t.TransformPoint(center), Vector3.zero);
            for (int i = 0; i < 8; i++)
            {
                Vector3 corner = center + Vector3.Scale(size, new Vector3(
                    (i & 1) == 0 ? -0.5f : 0.5f, (i & 2) == 0 ? -0.5f : 0.5f, (i & 4) == 0 ? -0.5f : 0.5f));
                b.Encapsulate(t.TransformPoint(corner));
            }
            return b;
        }
    }
}
