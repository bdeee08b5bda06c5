// 替身：DOTween 插件的核心（Tween、Tweener、Ease、DOTween.To、DOVirtual.DelayedCall）（非插件源码，按本应用的调用写成）
// 补间挂在引擎替身的帧循环（EngineLoop.OnFrame）上推进，按 Ease 缓动，结束时调用 OnComplete。
using System;
using System.Collections.Generic;
using UnityEngine;

namespace DG.Tweening
{
    public delegate void TweenCallback();

    /// <summary>
    /// 本应用用到的缓动类型；未设定时用 DOTween 的默认 OutQuad。
    /// </summary>
    public enum Ease
    {
        Linear,
        OutQuad,
        OutCubic,
        OutQuart,
    }

    public class Tween
    {
        internal TweenCallback onComplete;
        internal Ease ease = Ease.OutQuad;
        internal bool ignoreTimeScale;

        readonly float duration;
        readonly UnityEngine.Object target;
        readonly bool hasTarget;
        float elapsed;
        bool started;
        bool killed;

        // 起始值在第一次推进时取（与 DOTween 一样），之后每帧按缓动后的进度写值
        internal Action onStart;
        internal Action<float> onApply;

        internal Tween(UnityEngine.Object target, float duration)
        {
            this.target = target;
            hasTarget = !ReferenceEquals(target, null);
            this.duration = duration;
            TweenRunner.Add(this);
        }

        /// <summary>
        /// 停止补间；complete 为 true 时先跳到终值并调用 OnComplete。
        /// </summary>
        public void Kill(bool complete = false)
        {
            if (killed)
            {
                return;
            }
            if (complete && !TargetGone)
            {
                Finish();
            }
            killed = true;
        }

        internal bool IsKilled => killed;

        bool TargetGone => hasTarget && target == null;

        // 推进一帧；返回 false 表示已结束
        internal bool Step()
        {
            if (killed)
            {
                return false;
            }
            if (TargetGone)
            {
                killed = true;
                return false;
            }
            if (!started)
            {
                started = true;
                onStart?.Invoke();
            }
            elapsed += ignoreTimeScale ? Time.unscaledDeltaTime : Time.deltaTime;
            if (elapsed >= duration)
            {
                killed = true;
                Finish();
                return false;
            }
            onApply?.Invoke(Evaluate(ease, elapsed / duration));
            return true;
        }

        void Finish()
        {
            if (!started)
            {
                started = true;
                onStart?.Invoke();
            }
            onApply?.Invoke(1f);
            var c = onComplete;
            onComplete = null;
            c?.Invoke();
        }

        static float Evaluate(Ease ease, float t)
        {
            float u = 1f - t;
            switch (ease)
            {
                case Ease.Linear: return t;
                case Ease.OutCubic: return 1f - u * u * u;
                case Ease.OutQuart: return 1f - u * u * u * u;
                default: return 1f - u * u;
            }
        }
    }

    public class Tweener : Tween
    {
        internal Tweener(UnityEngine.Object target, float duration) : base(target, duration)
        {
        }

        // 通用的值补间：getter 取起点，setter 写入 lerp 的结果
        internal static Tweener Create<T>(UnityEngine.Object target, Func<T> getter, Action<T> setter, T endValue, float duration, Func<T, T, float, T> lerp)
        {
            var tw = new Tweener(target, duration);
            T from = default;
            tw.onStart = () => from = getter();
            tw.onApply = k => setter(lerp(from, endValue, k));
            return tw;
        }
    }

    public static class DOTween
    {
        public static Tweener To(Func<float> getter, Action<float> setter, float endValue, float duration)
        {
            // This takes Func and Action, while DOTween's To takes its own DOGetter and DOSetter
            // delegate types. Only lambdas and method groups fit both.
            return Tweener.Create(null, getter, setter, endValue, duration, (a, b, k) => a + (b - a) * k);
        }
    }

    public static class DOVirtual
    {
        /// <summary>
        /// delay 秒后调用 callback；默认不受 timeScale 影响。
        /// </summary>
        public static Tween DelayedCall(float delay, TweenCallback callback, bool ignoreTimeScale = true)
        {
            var tw = new Tween(null, delay);
            tw.ignoreTimeScale = ignoreTimeScale;
            tw.onComplete = callback;
            return tw;
        }
    }

    public static class TweenSettingsExtensions
    {
        public static T OnComplete<T>(this T t, TweenCallback action) where T : Tween
        {
            t.onComplete = action;
            return t;
        }

        public static T SetEase<T>(this T t, Ease ease) where T : Tween
        {
            t.ease = ease;
            return t;
        }
    }

    /// <summary>
    /// 每帧推进所有活着的补间；一个补间的异常只记日志，不影响其他补间。
    /// </summary>
    static class TweenRunner
    {
        static readonly List<Tween> tweens = new List<Tween>();

        internal static void Add(Tween t)
        {
            tweens.Add(t);
            // 先退再订，保证只挂一次（EngineLoop.Reset 会清空 OnFrame）
            EngineLoop.OnFrame -= Update;
            EngineLoop.OnFrame += Update;
        }

        static void Update()
        {
            foreach (var t in tweens.ToArray())
            {
                bool alive;
                try
                {
                    alive = t.Step();
                }
                catch (Exception e)
                {
                    Debug.LogException(e);
                    t.Kill();
                    alive = false;
                }
                if (!alive)
                {
                    tweens.Remove(t);
                }
            }
            tweens.RemoveAll(t => t.IsKilled);
            if (tweens.Count == 0)
            {
                EngineLoop.OnFrame -= Update;
            }
        }
    }
}
