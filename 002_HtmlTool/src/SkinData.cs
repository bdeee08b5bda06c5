/*
 * Holds one colour theme: its skin type plus main, icon, selected-icon, font and RGBA colours, all
 * set together by the constructor.
 */
using UnityEngine;
using DG.Tweening;

public class SkinData 
{
   

    public SkinType sktype = SkinType.DefalutType;

 

    public Color MainClolor;
    public Color MainIconClolor;
    public Color MainIconSeleColor;
    public Color MainFontClolor;
    public Color MainRGBA;

    public SkinData(SkinType type,Color main,Color mainIcon, Color IconSele, Color fontcolor, Color rgba)
    {
        MainClolor = main;
        MainIconClolor = mainIcon;
        MainIconSeleColor = IconSele;
        MainFontClolor = fontcolor;
        MainRGBA = rgba;
        sktype = type;
    }
}
