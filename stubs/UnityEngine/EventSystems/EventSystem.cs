// 替身：Unity 引擎的 EventSystems（EventSystem、事件数据、处理接口、ExecuteEvents、UIBehaviour），非 Unity 源码，按本应用的调用写成
using System;
using System.Collections.Generic;

namespace UnityEngine.EventSystems
{
    /// <summary>UI 组件的基类：生命周期方法可被子类覆盖。</summary>
    public abstract class UIBehaviour : MonoBehaviour
    {
        protected virtual void Awake() { }
        protected virtual void OnEnable() { }
        protected virtual void Start() { }
        protected virtual void OnDisable() { }
        protected virtual void OnDestroy() { }

        public virtual bool IsActive()
        {
            return isActiveAndEnabled;
        }
    }

    public interface IEventSystemHandler { }
    public interface IPointerEnterHandler : IEventSystemHandler { void OnPointerEnter(PointerEventData eventData); }
    public interface IPointerExitHandler : IEventSystemHandler { void OnPointerExit(PointerEventData eventData); }
    public interface IPointerDownHandler : IEventSystemHandler { void OnPointerDown(PointerEventData eventData); }
    public interface IPointerUpHandler : IEventSystemHandler { void OnPointerUp(PointerEventData eventData); }
    public interface IPointerClickHandler : IEventSystemHandler { void OnPointerClick(PointerEventData eventData); }
    public interface IBeginDragHandler : IEventSystemHandler { void OnBeginDrag(PointerEventData eventData); }
    public interface IDragHandler : IEventSystemHandler { void OnDrag(PointerEventData eventData); }
    public interface IEndDragHandler : IEventSystemHandler { void OnEndDrag(PointerEventData eventData); }

    public class BaseEventData
    {
        public BaseEventData(EventSystem eventSystem) { }
    }

    public class PointerEventData : BaseEventData
    {
        public enum InputButton { Left = 0, Right = 1, Middle = 2 }

        public PointerEventData(EventSystem eventSystem) : base(eventSystem) { }

        public int pointerId { get; set; } = -1;     // -1 = 鼠标左键，触摸时为 fingerId
        public Vector2 position { get; set; }
        public Vector2 delta { get; set; }
        public InputButton button { get; set; }
        public GameObject pointerEnter { get; set; }

        public bool IsPointerMoving()
        {
            return delta.sqrMagnitude > 0f;
        }
    }

    /// <summary>
    /// 事件系统。没有输入模块：宿主按路径找到物体，用 ExecuteEvents 依次发 enter/down/up/click/exit，
    /// 或 beginDrag/drag/endDrag。指针进入（或按下）到离开之间 IsPointerOverGameObject 为真。
    /// </summary>
    public class EventSystem : UIBehaviour
    {
        private static readonly List<EventSystem> s_Systems = new List<EventSystem>();
        private readonly Dictionary<int, PointerEventData> m_Pointers = new Dictionary<int, PointerEventData>();
        private GameObject m_Selected;

        public static EventSystem current
        {
            get { return s_Systems.Count > 0 ? s_Systems[0] : null; }
        }

        public GameObject currentSelectedGameObject
        {
            get { return m_Selected; }
        }

        protected override void OnEnable()
        {
            s_Systems.Add(this);
        }

        protected override void OnDisable()
        {
            s_Systems.Remove(this);
        }

        public void SetSelectedGameObject(GameObject selected)
        {
            m_Selected = selected;
        }

        public void SetSelectedGameObject(GameObject selected, BaseEventData pointer)
        {
            m_Selected = selected;
        }

        public bool IsPointerOverGameObject()
        {
            return IsPointerOverGameObject(-1);
        }

        public bool IsPointerOverGameObject(int pointerId)
        {
            PointerEventData data;
            return m_Pointers.TryGetValue(pointerId, out data) && data.pointerEnter != null;
        }

        internal void Track(PointerEventData data)
        {
            m_Pointers[data.pointerId] = data;
        }
    }

    public static class ExecuteEvents
    {
        public delegate void EventFunction<T1>(T1 handler, BaseEventData eventData);

        private static readonly EventFunction<IPointerEnterHandler> s_Enter = (h, d) => h.OnPointerEnter((PointerEventData)d);
        private static readonly EventFunction<IPointerExitHandler> s_Exit = (h, d) => h.OnPointerExit((PointerEventData)d);
        private static readonly EventFunction<IPointerDownHandler> s_Down = (h, d) => h.OnPointerDown((PointerEventData)d);
        private static readonly EventFunction<IPointerUpHandler> s_Up = (h, d) => h.OnPointerUp((PointerEventData)d);
        private static readonly EventFunction<IPointerClickHandler> s_Click = (h, d) => h.OnPointerClick((PointerEventData)d);
        private static readonly EventFunction<IBeginDragHandler> s_BeginDrag = (h, d) => h.OnBeginDrag((PointerEventData)d);
        private static readonly EventFunction<IDragHandler> s_Drag = (h, d) => h.OnDrag((PointerEventData)d);
        private static readonly EventFunction<IEndDragHandler> s_EndDrag = (h, d) => h.OnEndDrag((PointerEventData)d);

        public static EventFunction<IPointerEnterHandler> pointerEnterHandler { get { return s_Enter; } }
        public static EventFunction<IPointerExitHandler> pointerExitHandler { get { return s_Exit; } }
        public static EventFunction<IPointerDownHandler> pointerDownHandler { get { return s_Down; } }
        public static EventFunction<IPointerUpHandler> pointerUpHandler { get { return s_Up; } }
        public static EventFunction<IPointerClickHandler> pointerClickHandler { get { return s_Click; } }
        public static EventFunction<IBeginDragHandler> beginDragHandler { get { return s_BeginDrag; } }
        public static EventFunction<IDragHandler> dragHandler { get { return s_Drag; } }
        public static EventFunction<IEndDragHandler> endDragHandler { get { return s_EndDrag; } }

        /// <summary>调用 target 上所有启用的 T 组件；返回是否有组件处理。</summary>
        public static bool Execute<T>(GameObject target, BaseEventData eventData, EventFunction<T> functor) where T : IEventSystemHandler
        {
            var pointer = eventData as PointerEventData;
            if (pointer != null && target != null)
            {
                TrackPointer(target, pointer, functor);
            }
            var handlers = GetHandlers<T>(target);
            foreach (var h in handlers)
            {
                try
                {
                    functor(h, eventData);
                }
                catch (Exception e)
                {
                    Debug.LogException(e);
                }
            }
            return handlers.Count > 0;
        }

        /// <summary>从 root 向上找第一个能处理的物体并调用；返回该物体。</summary>
        public static GameObject ExecuteHierarchy<T>(GameObject root, BaseEventData eventData, EventFunction<T> callbackFunction) where T : IEventSystemHandler
        {
            var go = GetEventHandler<T>(root);
            if (go != null)
            {
                Execute(go, eventData, callbackFunction);
            }
            return go;
        }

        public static GameObject GetEventHandler<T>(GameObject root) where T : IEventSystemHandler
        {
            var t = root != null ? root.transform : null;
            while (t != null)
            {
                if (GetHandlers<T>(t.gameObject).Count > 0)
                {
                    return t.gameObject;
                }
                t = t.parent;
            }
            return null;
        }

        private static List<T> GetHandlers<T>(GameObject go)
        {
            var list = new List<T>();
            if (go == null || !go.activeInHierarchy)
            {
                return list;
            }
            foreach (var c in go.GetComponents<Component>())
            {
                if (c is T && (!(c is Behaviour) || ((Behaviour)c).isActiveAndEnabled))
                {
                    list.Add((T)(object)c);
                }
            }
            return list;
        }

        // 记下指针所在的物体，供 EventSystem.IsPointerOverGameObject 使用
        private static void TrackPointer(GameObject target, PointerEventData data, Delegate functor)
        {
            if (functor == (Delegate)s_Enter)
            {
                data.pointerEnter = target;
            }
            else if (functor == (Delegate)s_Down)
            {
                if (data.pointerEnter == null)
                {
                    data.pointerEnter = target;
                }
            }
            else if (functor == (Delegate)s_Exit)
            {
                data.pointerEnter = null;
            }
            var es = EventSystem.current;
            if (es != null)
            {
                es.Track(data);
            }
        }
    }
}
