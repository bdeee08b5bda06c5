/*
 * Defines filter holders for goods and sample lists. GoodsMode carries either id lists keyed by
 * FurnitureMode.GoodsType or a search string, plus ids to exclude. SampleMode keys sample filters
 * by SampleType. FurnitureGoodsMode keeps its filters as strings, with one check that compares two
 * instances and another that detects the all-empty starting state.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
/// <summary>
/// 列表获取用的mode
/// </summary>
public class GoodsMode
{
    public Dictionary<FurnitureMode.GoodsType, List<int>> goodsMode = new Dictionary<FurnitureMode.GoodsType, List<int>>();
    public List<int> except = new List<int>();
    public string SearchStr = "";
    public bool Searched;
    /// <summary>
    /// Stores the caller's dictionary reference, so later changes to it show up here; a null except
    /// replaces the empty list made by the field initializer.
    /// </summary>
    public GoodsMode(Dictionary<FurnitureMode.GoodsType, List<int>> dictionary, List<int> except = null)
    {
        goodsMode = dictionary;
        this.except = except;
    }

    public GoodsMode()
    {

    }
    /// <summary>
    /// Marks the mode as a search and leaves goodsMode as the empty dictionary from the field
    /// initializer; except may end up null as in the other constructor.
    /// </summary>
    public GoodsMode(string str, List<int> except = null)
    {
        Searched = true;
        SearchStr = str;
        this.except = except;
    }
}
public class SampleMode
{
    public Dictionary<SampleType, int> sampleMode = new Dictionary<SampleType, int>();
    public bool MySample = true;

    public SampleMode()
    {

    }
}

public class FurnitureGoodsMode : MonoBehaviour
{
    public string Space
    {
        get
        {
            return spaceId;
        }

        set
        {
            spaceId = value;
        }
    }

    public string Style
    {
        get
        {
            return styleId;
        }

        set
        {
            styleId = value;
        }
    }

    public string GoodsType
    {
        get
        {
            return goodsTypeIds;
        }

        set
        {
            goodsTypeIds = value;
        }
    }

    public bool Searched
    {
        get
        {
            return searched;
        }

        set
        {
            searched = value;
        }
    }

    public string SearchName
    {
        get
        {
            return searchName;
        }

        set
        {
            searchName = value;
        }
    }

    string spaceId;
    string styleId;
    string goodsTypeIds;
    bool searched;
    string searchName;

    /// <summary>
    /// Puts every field into the empty or false state that IsNormalized tests for.
    /// </summary>
    public FurnitureGoodsMode()
    {
        Space = "";
        Style = "";
        GoodsType = "";
        SearchName = "";
        Searched = false;
    }

    /// <summary>
    /// 比较两个对象
    /// </summary>
    /// <param name="furnitureGoodsMode"></param>
    /// <returns></returns>
    public bool Compared(FurnitureGoodsMode furnitureGoodsMode)
    {

        // Counts the fields that differ and returns true only at zero; string == is ordinal and
        // case-sensitive, so SearchName "sofa" against "Sofa" counts 1 and gives false, and a null
        // argument throws NullReferenceException.
        bool comparValue = true;
        int goodsTypeIndex = 0;

        if (Space != furnitureGoodsMode.Space)
            goodsTypeIndex++;
        if (Style != furnitureGoodsMode.Style)
            goodsTypeIndex++;
        if (GoodsType != furnitureGoodsMode.GoodsType)
            goodsTypeIndex++;
        if (Searched != furnitureGoodsMode.Searched)
            goodsTypeIndex++;
        if (SearchName != furnitureGoodsMode.SearchName)
            goodsTypeIndex++;

        if (goodsTypeIndex > 0)
            comparValue = false;
        return comparValue;
    }

    /// <summary>
    /// 判断是否都为初始化
    /// </summary>
    public bool IsNormalized
    {
        get
        {
            // True only when each string is exactly "" and Searched is false; a null string counts
            // as set, because null != "".
            bool comparValue = true;
            int goodsTypeIndex = 0;

            if (Space != "")
                goodsTypeIndex++;
            if (Style != "")
                goodsTypeIndex++;
            if (GoodsType != "")
                goodsTypeIndex++;
            if (Searched)
                goodsTypeIndex++;
            if (SearchName != "")
                goodsTypeIndex++;

            if (goodsTypeIndex > 0)
                comparValue = false;
            return comparValue;
        }
    }
}
