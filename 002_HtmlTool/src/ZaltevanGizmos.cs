/*
 * Collects line segments for drawing at runtime in one static list, exposed through Lines.
 * GizmosDrawer empties the list in each Update, so lines must be added every frame. A line added
 * in an Update that runs before the drawer's in the same frame is cleared before it can be drawn.
 */
using System.Collections.Generic;
using UnityEngine;

namespace zaltevan
{
    /// <summary>
    /// 运行时画线（真机上 UnityEngine.Gizmos 不画）：收集本帧要画的线段，下一帧开始时清空
    /// </summary>
    public static class Gizmos
    {
        public struct Line
        {
            public Vector3 from;
            public Vector3 to;
            public Color color;
        }

        static readonly List<Line> lines = new List<Line>();
        static GizmosDrawer drawer;

        /// <summary>
        /// 本帧要画的线段（画线的相机读取）
        /// </summary>
        public static IReadOnlyList<Line> Lines => lines;

        public static void DrawLine(Vector3 from, Vector3 to, Color color)
        {
            // The drawer is made on first use, and DontDestroyOnLoad keeps the clearing going
            // across scene loads.
            if (drawer == null)
            {
                var go = new GameObject("zaltevan.Gizmos");
                Object.DontDestroyOnLoad(go);
                drawer = go.AddComponent<GizmosDrawer>();
            }
            lines.Add(new Line { from = from, to = to, color = color });
        }

        /// <summary>
        /// 每帧开始清空上一帧的线段（需要的线每帧重画）
        /// </summary>
        public class GizmosDrawer : MonoBehaviour
        {
            void Update()
            {
                lines.Clear();
            }
        }
    }
}
