// 替身：Unity 引擎的 Canvas、CanvasGroup（非 Unity 源码，按本应用的调用写成；不渲染）
namespace UnityEngine
{
    /// <summary>画布。根画布（上面没有别的 Canvas）的矩形等于屏幕大小。</summary>
    [RequireComponent(typeof(RectTransform))]
    public sealed class Canvas : MonoBehaviour
    {
        private bool IsRoot()
        {
            return transform.parent == null || transform.parent.GetComponentInParent<Canvas>() == null;
        }

        private void OnEnable()
        {
            FitScreen();
        }

        private void Update()
        {
            FitScreen();
        }

        /// <summary>
        /// Every root canvas is sized to the screen here; Unity leaves world-space canvases at
        /// their own size.
        /// </summary>
        private void FitScreen()
        {
            var rt = transform as RectTransform;
            if (rt == null || !IsRoot())
            {
                return;
            }
            var size = new Vector2(Screen.width, Screen.height);
            if (rt.sizeDelta != size)
            {
                rt.anchorMin = new Vector2(0.5f, 0.5f);
                rt.anchorMax = new Vector2(0.5f, 0.5f);
                rt.sizeDelta = size;
            }
        }
    }

    public sealed class CanvasGroup : Behaviour
    {
        [SerializeField] private float m_Alpha = 1f;

        public float alpha
        {
            get { return m_Alpha; }
            set { m_Alpha = Mathf.Clamp01(value); }
        }
    }
}
