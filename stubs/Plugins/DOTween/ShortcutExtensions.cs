// 替身：DOTween 插件的快捷补间（DOLocalMove、DOScale、DOAnchorPosY、DOFade 等）（非插件源码，按本应用的调用写成）
using UnityEngine;
using UnityEngine.UI;

namespace DG.Tweening
{
    public static class ShortcutExtensions
    {
        // Transform

        public static Tweener DOLocalMove(this Transform target, Vector3 endValue, float duration, bool snapping = false)
        {
            return Tweener.Create(target, () => target.localPosition, v => target.localPosition = v, endValue, duration,
                (a, b, k) => Snap(a + (b - a) * k, snapping));
        }

        public static Tweener DOLocalMoveX(this Transform target, float endValue, float duration, bool snapping = false)
        {
            return Tweener.Create(target, () => target.localPosition.x, x =>
            {
                var p = target.localPosition;
                p.x = x;
                target.localPosition = p;
            }, endValue, duration, (a, b, k) => Snap(a + (b - a) * k, snapping));
        }

        public static Tweener DOLocalMoveY(this Transform target, float endValue, float duration, bool snapping = false)
        {
            return Tweener.Create(target, () => target.localPosition.y, y =>
            {
                var p = target.localPosition;
                p.y = y;
                target.localPosition = p;
            }, endValue, duration, (a, b, k) => Snap(a + (b - a) * k, snapping));
        }

        /// <summary>
        /// 按最短角度转到 endValue（欧拉角）。
        /// </summary>
        public static Tweener DOLocalRotate(this Transform target, Vector3 endValue, float duration)
        {
            // Unlike DOTween's DOLocalRotate, this takes no RotateMode argument; DOTween's
            // defaults to Fast. Here each axis always turns by its own shortest angle.
            return Tweener.Create(target, () => target.localEulerAngles, v => target.localEulerAngles = v, endValue, duration,
                (a, b, k) => new Vector3(a.x + DeltaAngle(a.x, b.x) * k, a.y + DeltaAngle(a.y, b.y) * k, a.z + DeltaAngle(a.z, b.z) * k));
        }

        public static Tweener DOScale(this Transform target, Vector3 endValue, float duration)
        {
            return Tweener.Create(target, () => target.localScale, v => target.localScale = v, endValue, duration,
                (a, b, k) => a + (b - a) * k);
        }

        public static Tweener DOScale(this Transform target, float endValue, float duration)
        {
            return target.DOScale(new Vector3(endValue, endValue, endValue), duration);
        }

        // RectTransform

        public static Tweener DOAnchorPosY(this RectTransform target, float endValue, float duration, bool snapping = false)
        {
            return Tweener.Create(target, () => target.anchoredPosition.y, y =>
            {
                var p = target.anchoredPosition;
                p.y = y;
                target.anchoredPosition = p;
            }, endValue, duration, (a, b, k) => Snap(a + (b - a) * k, snapping));
        }

        public static Tweener DOSizeDelta(this RectTransform target, Vector2 endValue, float duration, bool snapping = false)
        {
            return Tweener.Create(target, () => target.sizeDelta, v => target.sizeDelta = v, endValue, duration,
                (a, b, k) =>
                {
                    var v = a + (b - a) * k;
                    return new Vector2(Snap(v.x, snapping), Snap(v.y, snapping));
                });
        }

        // 透明度

        public static Tweener DOFade(this CanvasGroup target, float endValue, float duration)
        {
            return Tweener.Create(target, () => target.alpha, a => target.alpha = a, endValue, duration,
                (a, b, k) => a + (b - a) * k);
        }

        public static Tweener DOFade(this Image target, float endValue, float duration)
        {
            return Tweener.Create(target, () => target.color.a, a =>
            {
                var c = target.color;
                c.a = a;
                target.color = c;
            }, endValue, duration, (a, b, k) => a + (b - a) * k);
        }

        static float Snap(float v, bool snapping)
        {
            return snapping ? Mathf.Round(v) : v;
        }

        static Vector3 Snap(Vector3 v, bool snapping)
        {
            return snapping ? new Vector3(Mathf.Round(v.x), Mathf.Round(v.y), Mathf.Round(v.z)) : v;
        }

        // from 到 to 的最短角度差，落在 [-180, 180)
        static float DeltaAngle(float from, float to)
        {
            float d = (to - from) % 360f;
            if (d >= 180f)
            {
                d -= 360f;
            }
            else if (d < -180f)
            {
                d += 360f;
            }
            return d;
        }
    }
}
