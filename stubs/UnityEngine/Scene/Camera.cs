// 替身：Unity 引擎的 Camera（非 Unity 源码，按本应用的调用写成；不画像素，只算射线）
using System.Collections.Generic;

namespace UnityEngine
{
    public class Camera : Behaviour
    {
        static readonly List<Camera> s_All = new List<Camera>();

        /// <summary>竖直视角，度</summary>
        public float fieldOfView = 60f;

        public Camera()
        {
            s_All.Add(this);
        }

        /// <summary>场景里启用的、标签为 MainCamera 的相机；没有则第一台启用的相机（预制体资源里的不算）</summary>
        public static Camera main
        {
            get
            {
                s_All.RemoveAll(c => c == null);
                Camera first = null;
                foreach (Camera c in s_All)
                {
                    if (!c.isActiveAndEnabled || c.gameObject.m_IsAsset)
                        continue;
                    if (c.CompareTag("MainCamera"))
                        return c;
                    if (first == null)
                        first = c;
                }
                // Falls back to an untagged camera; Unity's Camera.main gives null when no enabled
                // camera is tagged MainCamera.
                return first;
            }
        }

        /// <summary>屏幕坐标（左下为原点，像素）到世界射线，透视投影</summary>
        public Ray ScreenPointToRay(Vector3 pos)
        {
            float w = Screen.width;
            float h = Screen.height;
            float aspect = (w > 0 && h > 0) ? w / h : 1f;
            float nx = w > 0 ? pos.x / w * 2f - 1f : 0f;
            float ny = h > 0 ? pos.y / h * 2f - 1f : 0f;
            float tan = Mathf.Tan(fieldOfView * 0.5f * Mathf.Deg2Rad);
            Vector3 local = new Vector3(nx * tan * aspect, ny * tan, 1f);
            return new Ray(transform.position, transform.rotation * local);
        }
    }
}
