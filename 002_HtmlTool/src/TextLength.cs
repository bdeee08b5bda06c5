/*
 * Sets a Text's string and resizes its height to the text's preferred height at the current width;
 * null shows as empty.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 文本自适应高度：Init 设好文字后立刻按内容把高度改好，调用方下一行就能读到新高度
/// </summary>
[RequireComponent(typeof(Text))]
public class TextLength : MonoBehaviour
{
    public void Init(string str)
    {
        Text text = GetComponent<Text>();
        text.text = str ?? "";
        text.rectTransform.SetSizeWithCurrentAnchors(RectTransform.Axis.Vertical, text.preferredHeight);
    }
}
