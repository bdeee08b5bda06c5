/*
 * Nests two goods-filter enums; GoodsType numbers are explicit, so Brand is 4 despite being
 * declared third.
 */
using UnityEngine;
using UnityEngine.UI;
public class FurnitureMode : MonoBehaviour
{
    public enum GoodsType
    {
        Style = 0,
        Space = 1,
        Brand = 4,
        GoodsType = 2,
        Mat = 3,
    }

    public enum CarefullyChosenGoodsType
    {
        Style,
        Space,
        Brand,
        GoodsType,
    }
}
