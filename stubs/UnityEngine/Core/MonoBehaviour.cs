// 替身：Unity 引擎的 MonoBehaviour、协程与生命周期（按 Unity 的调用顺序：Awake、OnEnable、Start、Update、LateUpdate、OnDisable、OnDestroy）
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class MonoBehaviour : Behaviour
    {
        internal bool m_Awoken, m_OnEnabled, m_Started, m_StartQueued;

        public static void print(object message) { Debug.Log(message); }

        public Coroutine StartCoroutine(IEnumerator routine) { return StartCoroutineNamed(routine, null); }
        public Coroutine StartCoroutine(string methodName) { return StartCoroutine(methodName, null); }
        public Coroutine StartCoroutine(string methodName, object value)
        {
            var m = Lifecycle.FindMethod(GetType(), methodName, value == null ? 0 : 1);
            if (m == null)
            {
                Debug.LogError("Coroutine '" + methodName + "' couldn't be started!");
                return null;
            }
            var ie = (IEnumerator)m.Invoke(this, value == null ? null : new[] { value });
            return StartCoroutineNamed(ie, methodName);
        }
        Coroutine StartCoroutineNamed(IEnumerator routine, string methodName)
        {
            if (routine == null) return null;
            if (m_Destroyed || !gameObject.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the the game object '" + name + "' is inactive!");
                return null;
            }
            var co = new Coroutine(this, routine, methodName);
            EngineLoop.s_Coroutines.Add(co);
            co.Advance();
            return co;
        }
        public void StopCoroutine(IEnumerator routine)
        {
            foreach (var co in EngineLoop.s_Coroutines.ToArray()) if (co.m_Owner == this && co.m_Routine == routine) co.Stop();
        }
        public void StopCoroutine(Coroutine routine) { if (routine != null && routine.m_Owner == this) routine.Stop(); }
        public void StopCoroutine(string methodName)
        {
            foreach (var co in EngineLoop.s_Coroutines.ToArray()) if (co.m_Owner == this && co.m_Method == methodName) co.Stop();
        }
        public void StopAllCoroutines()
        {
            foreach (var co in EngineLoop.s_Coroutines.ToArray()) if (co.m_Owner == this) co.Stop();
        }

        public void Invoke(string methodName, float time) { EngineLoop.s_Invokes.Add(new EngineLoop.InvokeItem(this, methodName, Time.time + time, -1f)); }
        public void InvokeRepeating(string methodName, float time, float repeatRate)
        {
            EngineLoop.s_Invokes.Add(new EngineLoop.InvokeItem(this, methodName, Time.time + time, repeatRate));
        }
        public void CancelInvoke() { EngineLoop.s_Invokes.RemoveAll(i => i.owner == this); }
        public void CancelInvoke(string methodName) { EngineLoop.s_Invokes.RemoveAll(i => i.owner == this && i.method == methodName); }
        public bool IsInvoking(string methodName) { return EngineLoop.s_Invokes.Any(i => i.owner == this && i.method == methodName); }
        public bool IsInvoking() { return EngineLoop.s_Invokes.Any(i => i.owner == this); }
    }

    public class YieldInstruction
    {
    }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal float m_Seconds;
        public WaitForSeconds(float seconds) { m_Seconds = seconds; }
    }

    public sealed class WaitForSecondsRealtime : CustomYieldInstruction
    {
        float m_End;
        public WaitForSecondsRealtime(float time) { m_End = Time.realtimeSinceStartup + time; }
        public override bool keepWaiting { get { return Time.realtimeSinceStartup < m_End; } }
    }

    public sealed class WaitForEndOfFrame : YieldInstruction
    {
    }

    public sealed class WaitForFixedUpdate : YieldInstruction
    {
    }

    public abstract class CustomYieldInstruction : IEnumerator
    {
        public abstract bool keepWaiting { get; }
        public object Current { get { return null; } }
        public bool MoveNext() { return keepWaiting; }
        public virtual void Reset() { }
    }

    public sealed class WaitUntil : CustomYieldInstruction
    {
        readonly Func<bool> m_Predicate;
        public WaitUntil(Func<bool> predicate) { m_Predicate = predicate; }
        public override bool keepWaiting { get { return !m_Predicate(); } }
    }

    public sealed class WaitWhile : CustomYieldInstruction
    {
        readonly Func<bool> m_Predicate;
        public WaitWhile(Func<bool> predicate) { m_Predicate = predicate; }
        public override bool keepWaiting { get { return m_Predicate(); } }
    }

    public class AsyncOperation : YieldInstruction
    {
        bool m_Done;
        float m_Progress;
        Action<AsyncOperation> m_Completed;
        /// <summary>
        /// Unlike Unity, which uses priority to order pending asynchronous operations, this stub
        /// stores priority and allowSceneActivation but never reads either of them.
        /// </summary>
        public int priority;
        /// <summary>
        /// In Unity, setting this to false makes a scene load stop at progress 0.9 with isDone
        /// false until it is set back to true. Here Complete finishes regardless of its value.
        /// </summary>
        public bool allowSceneActivation = true;
        public bool isDone { get { return m_Done; } }
        public float progress { get { return m_Progress; } }
        public event Action<AsyncOperation> completed
        {
            add { if (m_Done) value(this); else m_Completed += value; }
            remove { m_Completed -= value; }
        }
        /// <summary>
        /// Unity's AsyncOperation has no public SetProgress or Complete, because the engine
        /// advances progress and completion itself. In this stub, progress stays put and completed
        /// never fires until code calls these two methods.
        /// </summary>
        public void SetProgress(float p) { m_Progress = p; }
        // 标记完成，并在主线程上通知 completed
        public void Complete()
        {
            if (m_Done) return;
            m_Progress = 1f;
            m_Done = true;
            var c = m_Completed;
            m_Completed = null;
            c?.Invoke(this);
        }
    }

    public sealed class Coroutine : YieldInstruction
    {
        internal readonly MonoBehaviour m_Owner;
        internal readonly IEnumerator m_Routine;
        internal readonly string m_Method;
        readonly Stack<IEnumerator> m_Stack = new Stack<IEnumerator>();
        internal object m_Wait;
        float m_ResumeTime;
        internal int m_LastFrame = -1;
        internal bool m_Done;

        internal Coroutine(MonoBehaviour owner, IEnumerator routine, string method)
        {
            m_Owner = owner;
            m_Routine = routine;
            m_Method = method;
            m_Stack.Push(routine);
        }

        internal void Stop()
        {
            m_Done = true;
            EngineLoop.s_Coroutines.Remove(this);
        }

        internal bool WaitsForEndOfFrame { get { return m_Wait is WaitForEndOfFrame; } }

        // 等待条件是否满足
        internal bool Ready()
        {
            if (m_LastFrame == Time.frameCount) return false;
            switch (m_Wait)
            {
                case null: return true;
                case WaitForSeconds _: return Time.time >= m_ResumeTime;
                case AsyncOperation op: return op.isDone;
                case Coroutine co: return co.m_Done;
                case CustomYieldInstruction cy: return !cy.keepWaiting;
                default: return true;
            }
        }

        // 运行到下一个 yield
        internal void Advance()
        {
            m_LastFrame = Time.frameCount;
            m_Wait = null;
            while (!m_Done)
            {
                if (m_Owner == null) { Stop(); return; }
                var top = m_Stack.Peek();
                bool more;
                try
                {
                    more = top.MoveNext();
                }
                catch (Exception e)
                {
                    Debug.LogException(e);
                    Stop();
                    return;
                }
                if (!more)
                {
                    m_Stack.Pop();
                    if (m_Stack.Count == 0) { Stop(); return; }
                    continue;
                }
                object cur = top.Current;
                if (cur is IEnumerator nested && !(cur is CustomYieldInstruction))
                {
                    m_Stack.Push(nested);
                    continue;
                }
                m_Wait = cur;
                if (cur is WaitForSeconds ws) m_ResumeTime = Time.time + ws.m_Seconds;
                return;
            }
        }
    }

    static class Lifecycle
    {
        static readonly Dictionary<(Type, string), MethodInfo> s_Methods = new Dictionary<(Type, string), MethodInfo>();

        internal static MethodInfo FindMethod(Type type, string name, int argCount = 0)
        {
            for (var t = type; t != null && t != typeof(MonoBehaviour); t = t.BaseType)
            {
                foreach (var m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (m.Name == name && m.GetParameters().Length == argCount) return m;
                }
            }
            return null;
        }

        internal static MethodInfo Method(Type type, string name)
        {
            if (!s_Methods.TryGetValue((type, name), out var m))
            {
                m = FindMethod(type, name);
                s_Methods[(type, name)] = m;
            }
            return m;
        }

        internal static void Call(MonoBehaviour mb, string name)
        {
            var m = Method(mb.GetType(), name);
            if (m == null) return;
            try
            {
                object r = m.Invoke(mb, null);
                if (r is IEnumerator ie && name == "Start") mb.StartCoroutine(ie);
            }
            catch (TargetInvocationException e)
            {
                Debug.LogException(e.InnerException ?? e);
            }
        }

        static void Enable(MonoBehaviour mb)
        {
            if (!mb.m_Awoken)
            {
                mb.m_Awoken = true;
                Call(mb, "Awake");
                if (mb.m_Destroyed || !mb.gameObject.activeInHierarchy) return;
            }
            if (mb.enabled && !mb.m_OnEnabled)
            {
                mb.m_OnEnabled = true;
                Call(mb, "OnEnable");
                if (!mb.m_Started && !mb.m_StartQueued)
                {
                    mb.m_StartQueued = true;
                    EngineLoop.s_StartQueue.Add(mb);
                }
            }
        }

        internal static void Disable(MonoBehaviour mb)
        {
            if (mb.m_OnEnabled)
            {
                mb.m_OnEnabled = false;
                Call(mb, "OnDisable");
            }
        }

        internal static void Added(Component c)
        {
            if (c is MonoBehaviour mb)
            {
                EngineLoop.s_Behaviours.Add(mb);
                Enable(mb);
            }
        }

        // 整棵树激活（或从克隆进入场景）
        internal static void ActiveChanged(GameObject go, bool active)
        {
            if (active)
            {
                foreach (var mb in go.m_Components.OfType<MonoBehaviour>().ToArray())
                {
                    if (!EngineLoop.s_Behaviours.Contains(mb)) EngineLoop.s_Behaviours.Add(mb);
                    if (!mb.m_Destroyed && go.activeInHierarchy) Enable(mb);
                }
                foreach (var ch in go.transform.m_Children.ToArray())
                {
                    if (ch.gameObject.m_ActiveSelf && go.activeInHierarchy) ActiveChanged(ch.gameObject, true);
                }
            }
            else
            {
                foreach (var mb in go.m_Components.OfType<MonoBehaviour>().ToArray())
                {
                    Disable(mb);
                    mb.StopAllCoroutines();
                }
                foreach (var ch in go.transform.m_Children.ToArray())
                {
                    if (ch.gameObject.m_ActiveSelf) ActiveChanged(ch.gameObject, false);
                }
            }
        }

        internal static void EnabledChanged(Behaviour b, bool value)
        {
            if (!(b is MonoBehaviour mb)) return;
            if (value) Enable(mb);
            else Disable(mb);
        }

        internal static void Destroyed(Component c)
        {
            if (c is MonoBehaviour mb)
            {
                if (mb.m_OnEnabled) Disable(mb);
                if (mb.m_Awoken) Call(mb, "OnDestroy");
                mb.StopAllCoroutines();
                mb.CancelInvoke();
                EngineLoop.s_Behaviours.Remove(mb);
            }
        }
    }
}
