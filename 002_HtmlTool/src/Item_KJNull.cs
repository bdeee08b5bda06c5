/*
 * A spacer row whose height is set to the absolute value of h while its current width is kept.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Xml.Serialization;

public class Item_KJNull : MonoBehaviour
{
    public void SetHeight(float h)
    {
        var rect = GetComponent<RectTransform>().rect;
        GetComponent<RectTransform>().sizeDelta = new Vector2(rect.width, Mathf.Abs(h));
    }
}
