/*
 * Holds a skin mode and five theme colours as serialized fields hidden from the Inspector, with no
 * behaviour of its own.
 */
using System;
using UnityEngine;

[Serializable]
public class ThemeColor : MonoBehaviour
{
    [HideInInspector]
    public SkinType Temmode;
    [HideInInspector]
    public Color MainColor;
    [HideInInspector]
    public Color MainIconColor;
    [HideInInspector]
    public Color MainIconSelColor;
    [HideInInspector]
    public Color MainFontColor;
    [HideInInspector]
    public Color MainRGBA;
}
