// 替身：Unity UI 的布局组（Horizontal / Vertical / Grid），非 Unity 源码，按本应用的调用写成；每帧 LateUpdate 按算术摆放子物体
using System.Collections.Generic;
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    [RequireComponent(typeof(RectTransform))]
    public abstract class LayoutGroup : UIBehaviour
    {
        protected RectTransform rectTransform
        {
            get { return transform as RectTransform; }
        }

        // 参与布局的子物体：激活的 RectTransform
        protected List<RectTransform> Children()
        {
            var list = new List<RectTransform>();
            foreach (Transform t in transform)
            {
                var rt = t as RectTransform;
                if (rt != null && rt.gameObject.activeSelf)
                {
                    list.Add(rt);
                }
            }
            return list;
        }

        // 把子物体放在距父物体左上角 (x, y) 处，大小 size
        protected static void Place(RectTransform child, float x, float y, Vector2 size)
        {
            var corner = new Vector2(0f, 1f);
            child.anchorMin = corner;
            child.anchorMax = corner;
            child.sizeDelta = size;
            var p = child.pivot;
            child.anchoredPosition = new Vector2(x + p.x * size.x, -(y + (1f - p.y) * size.y));
        }

        /// <summary>
        /// Layout is redone every LateUpdate here, while Unity recalculates only after the layout
        /// is marked dirty.
        /// </summary>
        protected virtual void LateUpdate()
        {
            SetLayout();
        }

        protected abstract void SetLayout();
    }

    public abstract class HorizontalOrVerticalLayoutGroup : LayoutGroup
    {
        [SerializeField] protected float m_Spacing;

        public float spacing
        {
            get { return m_Spacing; }
            set { m_Spacing = value; }
        }

        // 沿一个轴依次排开，子物体保持自身大小
        protected void Stack(bool vertical)
        {
            // Children keep their own size, and no padding or alignment is applied, whereas
            // Unity's group also honours padding, child alignment and its child control and expand
            // settings.
            float pos = 0f;
            foreach (var child in Children())
            {
                var size = child.rect.size;
                if (vertical)
                {
                    Place(child, 0f, pos, size);
                    pos += size.y + m_Spacing;
                }
                else
                {
                    Place(child, pos, 0f, size);
                    pos += size.x + m_Spacing;
                }
            }
        }
    }

    public class HorizontalLayoutGroup : HorizontalOrVerticalLayoutGroup
    {
        protected override void SetLayout()
        {
            Stack(false);
        }
    }

    public class VerticalLayoutGroup : HorizontalOrVerticalLayoutGroup
    {
        protected override void SetLayout()
        {
            Stack(true);
        }
    }

    /// <summary>网格：按行从左上角排，每格 cellSize。</summary>
    public class GridLayoutGroup : LayoutGroup
    {
        public enum Constraint { Flexible = 0, FixedColumnCount = 1, FixedRowCount = 2 }

        [SerializeField] protected Vector2 m_CellSize = new Vector2(100f, 100f);
        [SerializeField] protected Vector2 m_Spacing = Vector2.zero;
        [SerializeField] protected Constraint m_Constraint = Constraint.Flexible;
        [SerializeField] protected int m_ConstraintCount = 2;

        public Vector2 cellSize { get { return m_CellSize; } set { m_CellSize = value; } }
        public Vector2 spacing { get { return m_Spacing; } set { m_Spacing = value; } }
        public Constraint constraint { get { return m_Constraint; } set { m_Constraint = value; } }
        public int constraintCount { get { return m_ConstraintCount; } set { m_ConstraintCount = Mathf.Max(1, value); } }

        /// <summary>
        /// Always fills rows from the top-left with no padding; Unity's grid also offers other
        /// start corners, a vertical start axis and child alignment.
        /// </summary>
        protected override void SetLayout()
        {
            var children = Children();
            int columns;
            if (m_Constraint == Constraint.FixedColumnCount)
            {
                columns = m_ConstraintCount;
            }
            else if (m_Constraint == Constraint.FixedRowCount)
            {
                columns = Mathf.CeilToInt(children.Count / (float)m_ConstraintCount);
            }
            else
            {
                float width = rectTransform.rect.width;
                columns = Mathf.FloorToInt((width + m_Spacing.x + 0.001f) / (m_CellSize.x + m_Spacing.x));
            }
            columns = Mathf.Max(1, columns);
            for (int i = 0; i < children.Count; i++)
            {
                int col = i % columns, row = i / columns;
                Place(children[i], col * (m_CellSize.x + m_Spacing.x), row * (m_CellSize.y + m_Spacing.y), m_CellSize);
            }
        }
    }
}
