// 替身：Unity UI 的 ScrollRect（非 Unity 源码，按本应用及插件替身的调用写成；拖动内容、回弹、惯性用简单算术）
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    /// <summary>
    /// Mouse-wheel scrolling, scrollbars and value-change events are absent here; Unity's
    /// ScrollRect also scrolls on wheel input and reports position changes.
    /// </summary>
    [RequireComponent(typeof(RectTransform))]
    public class ScrollRect : UIBehaviour, IBeginDragHandler, IDragHandler, IEndDragHandler
    {
        public enum MovementType { Unrestricted, Elastic, Clamped }

        [SerializeField] private RectTransform m_Content;
        [SerializeField] private RectTransform m_Viewport;
        [SerializeField] private bool m_Horizontal = true;
        [SerializeField] private bool m_Vertical = true;
        [SerializeField] private MovementType m_MovementType = MovementType.Elastic;
        [SerializeField] private float m_Elasticity = 0.1f;
        [SerializeField] private bool m_Inertia = true;
        [SerializeField] private float m_DecelerationRate = 0.135f;

        private Vector2 m_Velocity;
        private bool m_Dragging;
        private Vector2 m_PointerStart;
        private Vector2 m_ContentStart;
        private Vector2 m_PrevPosition;

        public RectTransform content { get { return m_Content; } set { m_Content = value; } }
        public RectTransform viewport { get { return m_Viewport; } set { m_Viewport = value; } }
        public bool inertia { get { return m_Inertia; } set { m_Inertia = value; } }

        private RectTransform ViewRect
        {
            get { return m_Viewport != null ? m_Viewport : (RectTransform)transform; }
        }

        /// <summary>
        /// Velocity left over from an earlier fling is not cleared when a new press starts, whereas
        /// Unity zeroes it as soon as a potential drag begins.
        /// </summary>
        public virtual void OnBeginDrag(PointerEventData eventData)
        {
            if (eventData.button != PointerEventData.InputButton.Left || !IsActive() || m_Content == null)
            {
                return;
            }
            m_PointerStart = ToLocal(eventData.position);
            m_ContentStart = m_Content.anchoredPosition;
            m_Dragging = true;
        }

        public virtual void OnDrag(PointerEventData eventData)
        {
            if (!m_Dragging || eventData.button != PointerEventData.InputButton.Left || !IsActive() || m_Content == null)
            {
                return;
            }
            var pos = m_ContentStart + (ToLocal(eventData.position) - m_PointerStart);
            var offset = CalculateOffset(pos - m_Content.anchoredPosition);
            pos += offset;
            if (m_MovementType == MovementType.Elastic)
            {
                // 拖出边界时按橡皮筋减速
                var view = ViewRect.rect.size;
                if (offset.x != 0f) pos.x -= RubberDelta(offset.x, view.x);
                if (offset.y != 0f) pos.y -= RubberDelta(offset.y, view.y);
            }
            SetContentAnchoredPosition(pos);
        }

        public virtual void OnEndDrag(PointerEventData eventData)
        {
            if (eventData.button != PointerEventData.InputButton.Left)
            {
                return;
            }
            m_Dragging = false;
        }

        protected virtual void LateUpdate()
        {
            if (m_Content == null)
            {
                return;
            }
            float dt = Time.unscaledDeltaTime;
            var offset = CalculateOffset(Vector2.zero);
            if (!m_Dragging && dt > 0f && (offset != Vector2.zero || m_Velocity != Vector2.zero))
            {
                var pos = m_Content.anchoredPosition;
                for (int axis = 0; axis < 2; axis++)
                {
                    if (m_MovementType == MovementType.Elastic && offset[axis] != 0f)
                    {
                        // 回弹到边界
                        float speed = m_Velocity[axis];
                        // Offsets under half a unit snap straight to the edge here; Unity keeps
                        // smoothing them.
                        if (Mathf.Abs(offset[axis]) < 0.5f)
                        {
                            pos[axis] += offset[axis];
                            speed = 0f;
                        }
                        else
                        {
                            pos[axis] = SmoothDamp(pos[axis], pos[axis] + offset[axis], ref speed, m_Elasticity, dt);
                        }
                        m_Velocity[axis] = Mathf.Abs(speed) < 1f ? 0f : speed;
                    }
                    else if (m_Inertia)
                    {
                        float v = m_Velocity[axis] * Mathf.Pow(m_DecelerationRate, dt);
                        m_Velocity[axis] = Mathf.Abs(v) < 1f ? 0f : v;
                        pos[axis] += m_Velocity[axis] * dt;
                    }
                    else
                    {
                        m_Velocity[axis] = 0f;
                    }
                }
                if (m_MovementType == MovementType.Clamped)
                {
                    pos += CalculateOffset(pos - m_Content.anchoredPosition);
                }
                SetContentAnchoredPosition(pos);
            }
            if (m_Dragging && m_Inertia && dt > 0f)
            {
                var newVelocity = (m_Content.anchoredPosition - m_PrevPosition) / dt;
                m_Velocity = Vector2.Lerp(m_Velocity, newVelocity, dt * 10f);
            }
            m_PrevPosition = m_Content.anchoredPosition;
        }

        private void SetContentAnchoredPosition(Vector2 pos)
        {
            var cur = m_Content.anchoredPosition;
            if (!m_Horizontal) pos.x = cur.x;
            if (!m_Vertical) pos.y = cur.y;
            if (pos != cur)
            {
                m_Content.anchoredPosition = pos;
            }
        }

        // 屏幕坐标换成视口的本地单位（只用差值，故忽略原点）
        private Vector2 ToLocal(Vector2 screen)
        {
            // Divides by the viewport's scale only, ignoring rotation and the camera, unlike
            // Unity, which projects the point into the viewport rectangle through the event
            // camera.
            var s = ViewRect.lossyScale;
            return new Vector2(s.x != 0f ? screen.x / s.x : screen.x, s.y != 0f ? screen.y / s.y : screen.y);
        }

        // 内容在视口本地坐标中的范围；比视口小时按轴心撑到视口大小
        private Rect ContentBounds()
        {
            var view = ViewRect;
            var r = m_Content.rect;
            Vector3 a = view.InverseTransformPoint(m_Content.TransformPoint(new Vector3(r.xMin, r.yMin, 0f)));
            Vector3 b = view.InverseTransformPoint(m_Content.TransformPoint(new Vector3(r.xMax, r.yMax, 0f)));
            float xMin = Mathf.Min(a.x, b.x), yMin = Mathf.Min(a.y, b.y);
            float w = Mathf.Abs(b.x - a.x), h = Mathf.Abs(b.y - a.y);
            var vs = view.rect.size;
            var pivot = m_Content.pivot;
            if (w < vs.x)
            {
                xMin -= (vs.x - w) * pivot.x;
                w = vs.x;
            }
            if (h < vs.y)
            {
                yMin -= (vs.y - h) * pivot.y;
                h = vs.y;
            }
            return new Rect(xMin, yMin, w, h);
        }

        // 内容移动 delta 后需再移多少才回到边界内
        private Vector2 CalculateOffset(Vector2 delta)
        {
            var offset = Vector2.zero;
            if (m_MovementType == MovementType.Unrestricted || m_Content == null)
            {
                return offset;
            }
            var c = ContentBounds();
            var v = ViewRect.rect;
            float minX = c.xMin + delta.x, maxX = c.xMax + delta.x;
            float minY = c.yMin + delta.y, maxY = c.yMax + delta.y;
            if (m_Horizontal)
            {
                if (minX > v.xMin) offset.x = v.xMin - minX;
                else if (maxX < v.xMax) offset.x = v.xMax - maxX;
            }
            if (m_Vertical)
            {
                if (maxY < v.yMax) offset.y = v.yMax - maxY;
                else if (minY > v.yMin) offset.y = v.yMin - minY;
            }
            return offset;
        }

        private static float RubberDelta(float overStretching, float viewSize)
        {
            return (1f - 1f / (Mathf.Abs(overStretching) * 0.55f / viewSize + 1f)) * viewSize * Mathf.Sign(overStretching);
        }

        // 临界阻尼的平滑逼近
        private static float SmoothDamp(float current, float target, ref float velocity, float smoothTime, float dt)
        {
            smoothTime = Mathf.Max(0.0001f, smoothTime);
            float omega = 2f / smoothTime;
            float x = omega * dt;
            float exp = 1f / (1f + x + 0.48f * x * x + 0.235f * x * x * x);
            float change = current - target;
            float temp = (velocity + omega * change) * dt;
            velocity = (velocity - omega * temp) * exp;
            float output = target + (change + temp) * exp;
            if ((target - current > 0f) == (output > target))
            {
                output = target;
                velocity = 0f;
            }
            return output;
        }
    }
}
