// 替身：Unity UI 的 Graphic、Text、Image、RawImage（非 Unity 源码，按本应用的调用写成；不画像素）
using System.Text.RegularExpressions;
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    [RequireComponent(typeof(RectTransform))]
    public abstract class Graphic : UIBehaviour
    {
        [SerializeField] protected Color m_Color = Color.white;

        public virtual Color color
        {
            get { return m_Color; }
            set { m_Color = value; }
        }

        public RectTransform rectTransform
        {
            get { return transform as RectTransform; }
        }
    }

    public abstract class MaskableGraphic : Graphic
    {
    }

    /// <summary>文字。首选宽高按字数估算：汉字宽 fontSize，其余半宽；行高 1.15 × fontSize。</summary>
    public class Text : MaskableGraphic
    {
        private const float LineHeightScale = 1.15f;
        private static readonly Regex s_Tags = new Regex("</?(b|i|size|color|material|quad)(=[^>]*)?>");

        [SerializeField] protected string m_Text = "";
        [SerializeField] private int m_FontSize = 14;

        public virtual string text
        {
            get { return m_Text; }
            set { m_Text = value ?? ""; }
        }

        public int fontSize
        {
            get { return m_FontSize; }
            set { m_FontSize = value; }
        }

        /// <summary>不换行时最长一行的宽度。</summary>
        public virtual float preferredWidth
        {
            get
            {
                float max = 0f;
                foreach (var line in Plain().Split('\n'))
                {
                    float w = 0f;
                    foreach (var c in line)
                    {
                        w += CharWidth(c);
                    }
                    max = Mathf.Max(max, w);
                }
                return max;
            }
        }

        /// <summary>按当前宽度折行后的行数 × 行高。</summary>
        public virtual float preferredHeight
        {
            get
            {
                var plain = Plain();
                if (plain.Length == 0)
                {
                    return 0f;
                }
                var rt = rectTransform;
                float width = rt != null ? rt.rect.width : 0f;
                int lines = 0;
                foreach (var para in plain.Split('\n'))
                {
                    lines++;
                    float w = 0f;
                    foreach (var c in para)
                    {
                        float cw = CharWidth(c);
                        if (width > 0f && w > 0f && w + cw > width)
                        {
                            lines++;
                            w = 0f;
                        }
                        w += cw;
                    }
                }
                return lines * fontSize * LineHeightScale;
            }
        }

        private string Plain()
        {
            return s_Tags.Replace(m_Text ?? "", "").Replace("\r", "");
        }

        private float CharWidth(char c)
        {
            return c < 0x1100 ? fontSize * 0.5f : fontSize;
        }
    }

    public class Image : MaskableGraphic
    {
        [SerializeField] private Sprite m_Sprite;
        [SerializeField] private float m_FillAmount = 1f;

        public Sprite sprite
        {
            get { return m_Sprite; }
            set { m_Sprite = value; }
        }

        public float fillAmount
        {
            get { return m_FillAmount; }
            set { m_FillAmount = Mathf.Clamp01(value); }
        }
    }

    public class RawImage : MaskableGraphic
    {
        [SerializeField] private Texture m_Texture;

        public Texture texture
        {
            get { return m_Texture; }
            set { m_Texture = value; }
        }

        /// <summary>把矩形大小设为贴图像素大小。</summary>
        public void SetNativeSize()
        {
            var rt = rectTransform;
            if (m_Texture != null && rt != null)
            {
                rt.anchorMax = rt.anchorMin;
                rt.sizeDelta = new Vector2(m_Texture.width, m_Texture.height);
            }
        }
    }
}
