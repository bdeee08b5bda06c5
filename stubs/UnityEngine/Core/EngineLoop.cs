// 替身：Unity 播放器的帧循环（非 Unity API，供宿主、测试和其它替身调用）
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Threading;

namespace UnityEngine
{
    public static class EngineLoop
    {
        internal struct InvokeItem
        {
            public MonoBehaviour owner; public string method; public float time; public float repeat;
            public InvokeItem(MonoBehaviour o, string m, float t, float r) { owner = o; method = m; time = t; repeat = r; }
        }

        internal static readonly List<MonoBehaviour> s_Behaviours = new List<MonoBehaviour>();
        internal static readonly List<MonoBehaviour> s_StartQueue = new List<MonoBehaviour>();
        internal static readonly List<Coroutine> s_Coroutines = new List<Coroutine>();
        internal static readonly List<InvokeItem> s_Invokes = new List<InvokeItem>();
        static readonly List<(Object obj, float time)> s_Destroys = new List<(Object, float)>();
        static readonly ConcurrentQueue<Action> s_Posted = new ConcurrentQueue<Action>();
        static readonly EngineSyncContext s_Context = new EngineSyncContext();
        static Thread s_MainThread;

        // 每帧推进的模拟时间（秒）；为 0 时按真实时间推进
        public static float FrameTime = 1f / 60f;
        public static event Action OnFrame;

        public static bool IsMainThread { get { return s_MainThread == null || Thread.CurrentThread == s_MainThread; } }

        public static void Post(Action a) { s_Posted.Enqueue(a); }

        // 把当前线程设为主线程，并装上主线程的 SynchronizationContext
        public static void Attach()
        {
            s_MainThread = Thread.CurrentThread;
            SynchronizationContext.SetSynchronizationContext(s_Context);
        }

        public static void RunFrames(int n) { for (int i = 0; i < n; i++) Step(); }

        public static bool RunUntil(Func<bool> done, float timeoutSeconds)
        {
            var end = DateTime.UtcNow.AddSeconds(timeoutSeconds);
            while (!done())
            {
                if (DateTime.UtcNow > end) return false;
                Step();
                if (s_Posted.IsEmpty) Thread.Sleep(1);
            }
            return true;
        }

        public static void Step()
        {
            if (s_MainThread != Thread.CurrentThread) Attach();
            SynchronizationContext.SetSynchronizationContext(s_Context);
            Time.Advance(FrameTime);

            int n = s_Posted.Count;
            while (n-- > 0 && s_Posted.TryDequeue(out var a)) Safe(a);

            foreach (var mb in s_StartQueue.ToArray())
            {
                s_StartQueue.Remove(mb);
                mb.m_StartQueued = false;
                if (mb.m_Destroyed || mb.m_Started || !mb.isActiveAndEnabled) continue;
                mb.m_Started = true;
                Lifecycle.Call(mb, "Start");
            }
            // Only Start, Update and LateUpdate are called by name in a step; Unity's player loop
            // also calls FixedUpdate on its fixed timestep and OnGUI, which no step here invokes.
            CallAll("Update");
            foreach (var co in s_Coroutines.ToArray())
            {
                if (!co.m_Done && !co.WaitsForEndOfFrame && co.Ready()) co.Advance();
            }
            CallAll("LateUpdate");
            Safe(() => OnFrame?.Invoke());
            foreach (var co in s_Coroutines.ToArray())
            {
                if (!co.m_Done && co.WaitsForEndOfFrame) co.Advance();
            }
            RunInvokes();
            foreach (var d in s_Destroys.ToArray())
            {
                if (d.time > Time.time) continue;
                s_Destroys.Remove(d);
                if (d.obj) Safe(() => DestroyNow(d.obj));
            }
            Input.EndFrame();
        }

        static void CallAll(string name)
        {
            foreach (var mb in s_Behaviours.ToArray())
            {
                if (mb.m_Destroyed || !mb.m_Started || !mb.isActiveAndEnabled) continue;
                var m = Lifecycle.Method(mb.GetType(), name);
                if (m == null) continue;
                try
                {
                    m.Invoke(mb, null);
                }
                catch (System.Reflection.TargetInvocationException e)
                {
                    Debug.LogException(e.InnerException ?? e);
                }
            }
        }

        static void RunInvokes()
        {
            foreach (var it in s_Invokes.ToArray())
            {
                if (it.time > Time.time) continue;
                s_Invokes.Remove(it);
                if (it.owner == null) continue;
                if (it.repeat > 0f) s_Invokes.Add(new InvokeItem(it.owner, it.method, it.time + it.repeat, it.repeat));
                var m = Lifecycle.FindMethod(it.owner.GetType(), it.method);
                if (m == null) { Debug.LogError("Trying to Invoke method: " + it.method + " couldn't be called."); continue; }
                Safe(() => m.Invoke(it.owner, null));
            }
        }

        internal static void Safe(Action a)
        {
            try
            {
                a();
            }
            catch (System.Reflection.TargetInvocationException e)
            {
                Debug.LogException(e.InnerException ?? e);
            }
            catch (Exception e)
            {
                Debug.LogException(e);
            }
        }

        internal static void ScheduleDestroy(Object obj, float t) { s_Destroys.Add((obj, Time.time + t)); }

        internal static void DestroyNow(Object obj)
        {
            if (obj.m_Destroyed) return;
            if (obj is GameObject go)
            {
                // 与 Unity 相同：先对整棵树调用 OnDisable，再逐个销毁
                if (!go.m_IsAsset) foreach (var mb in go.GetComponentsInChildren<MonoBehaviour>(true)) Lifecycle.Disable(mb);
                foreach (var ch in go.transform.m_Children.ToArray()) DestroyNow(ch.gameObject);
                foreach (var c in go.m_Components.ToArray()) if (!(c is Transform)) DestroyComponent(c);
                var p = go.transform.m_Parent;
                if (p != null) p.m_Children.Remove(go.transform);
                go.transform.m_Parent = null;
                go.transform.m_Destroyed = true;
                go.OnDestroyInternal();
            }
            else if (obj is Transform t)
            {
                Debug.LogError("Destroying the transform component is not permitted. Destroy the GameObject instead.");
            }
            else if (obj is Component c)
            {
                DestroyComponent(c);
            }
            else
            {
                obj.OnDestroyInternal();
            }
        }

        static void DestroyComponent(Component c)
        {
            if (c.m_Destroyed) return;
            if (c.m_GameObject != null && !c.m_GameObject.m_IsAsset) Lifecycle.Destroyed(c);
            c.m_GameObject?.m_Components.Remove(c);
            c.OnDestroyInternal();
        }

        // 场景中的根物体（宿主的 dump 用）
        public static GameObject[] SceneRoots() { return GameObject.s_Live.Where(g => !g.m_Destroyed && g.transform.parent == null).ToArray(); }

        // 测试用：销毁场景中的全部物体并清空队列
        public static void Reset()
        {
            foreach (var go in GameObject.s_Live.ToArray()) if (go.transform.parent == null) DestroyNow(go);
            s_Coroutines.Clear();
            s_Invokes.Clear();
            s_Destroys.Clear();
            s_StartQueue.Clear();
            while (s_Posted.TryDequeue(out _)) { }
            OnFrame = null;
        }

        sealed class EngineSyncContext : SynchronizationContext
        {
            public override void Post(SendOrPostCallback d, object state) { s_Posted.Enqueue(() => d(state)); }
            public override void Send(SendOrPostCallback d, object state)
            {
                if (IsMainThread) { d(state); return; }
                using (var done = new ManualResetEventSlim())
                {
                    s_Posted.Enqueue(() => { try { d(state); } finally { done.Set(); } });
                    done.Wait();
                }
            }
            public override SynchronizationContext CreateCopy() { return this; }
        }
    }
}

namespace UnityEngine
{
    static class EngineInit
    {
        // Unity 的运行时带着 GB2312 等代码页；.NET 要先登记
        [System.Runtime.CompilerServices.ModuleInitializer]
        internal static void Init() { System.Text.Encoding.RegisterProvider(System.Text.CodePagesEncodingProvider.Instance); }
    }
}
