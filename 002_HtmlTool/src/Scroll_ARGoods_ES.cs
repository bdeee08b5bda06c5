/*
 * Feeds an EnhancedScroller as a grid, where each cell is one row of up to mItemCountPerRow goods.
 * Init stores the list and counts rows by rounding up. It sets the delegate on the first call
 * only, then reloads. For example, 10 goods at 3 per row gives 3 rows with 1 left over, so 4 rows.
 */
using System;
using EnhancedUI;
using EnhancedUI.EnhancedScroller;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

//搜索界面的物品滚动条
public class Scroll_ARGoods_ES : MonoBehaviour, IEnhancedScrollerDelegate
{
    public EnhancedScroller scroller;
    public EnhancedScrollerCellView cellViewPrefab;
    private float size = 100;
    private int count = 0;
    List<model_goods> goodsList = new List<model_goods>();
    void Start()
    {
        // Every row uses the height of the prefab, which is read once here; until then 100 is
        // used.
        size = cellViewPrefab.GetComponent<RectTransform>().rect.height;
    }
    bool first = true;
    int mItemCountPerRow = 3;//每行显示的数量  
    //总数据项的数量
    int mItemTotalCount = 100;
    public void Init(List<model_goods> _goodsList, int countPerRow = 3)
    {
        goodsList = _goodsList;
        mItemCountPerRow = countPerRow;
        goodsList = _goodsList;
        mItemTotalCount = _goodsList.Count;
        count = mItemTotalCount / mItemCountPerRow;
        if (mItemTotalCount % mItemCountPerRow > 0)
        {
            count++;
        }
        if (!first)
        {
            scroller.ReloadData();
        }
        else
        {
            first = false;
            scroller.Delegate = this;
            scroller.ReloadData();
        }
    }
    public int GetNumberOfCells(EnhancedScroller scroller)
    {
        return count;
    }

    public float GetCellViewSize(EnhancedScroller scroller, int dataIndex)
    {
        return size;
    }

    public EnhancedScrollerCellView GetCellView(EnhancedScroller scroller, int dataIndex, int cellIndex)
    {
        Item_V_E cellView = scroller.GetCellView(cellViewPrefab) as Item_V_E;
        cellView.name = "Cell " + dataIndex.ToString();

        // idx is the end of this row. In the last row of 10 goods, idx = 3·3+3 = 12 ≥ 10, so
        // starCount = 3−2 = 1 and the cell gets the one item starting at index 9.
        int idx = dataIndex * mItemCountPerRow + mItemCountPerRow;
        int starCount = mItemCountPerRow;
        if (idx >= mItemTotalCount)
        {
            starCount -= ((idx - mItemTotalCount));
        }
        cellView.Init(goodsList.GetRange(dataIndex * mItemCountPerRow, starCount));
        return cellView;
    }
}
