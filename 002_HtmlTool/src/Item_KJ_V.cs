/*
 * Builds one row of a two-column layout from an ItemDataLF. It sets the row height, then rebuilds
 * the left column under transPA and the right column under transPB. Each column clones its
 * template card, and the cards are stacked downward by each record's mH. The lf flag picks which
 * column starts at the top offset and is built first; the other column starts at 0.
 */
using UnityEngine;

public class Item_KJ_V : MonoBehaviour
{
    public Item_KJ mItemLeft;
    public Item_KJ mItemRight;
    public Transform transPA;
    public Transform transPB;
    //刷新数据
    public void Init(ItemDataLF itemDataLF)
    {
        // The row height comes from the data, not from the heights of the cards it holds.
        GetComponent<RectTransform>().SetSizeWithCurrentAnchors(RectTransform.Axis.Vertical, itemDataLF.height);
        if (itemDataLF.lf)
        {
            InitA(itemDataLF);
            InitB(itemDataLF);
        }
        else
        {
            InitB(itemDataLF);
            InitA(itemDataLF);
        }
    }

    //刷新数据
    public void InitA(ItemDataLF itemDataLF)
    {
        transPA.DestroyChildren();
        if (itemDataLF.leftD == null || itemDataLF.leftD.Count == 0)
        {
            return;
        }
        // Only the column that lf selects starts at top. For example, with top -40 and heights 300
        // and 250, the cards sit at y -40 and -340.
        float height = 0;
        if (itemDataLF.lf)
        {
            height = itemDataLF.top;
        }
        for (int i = 0; i < itemDataLF.leftD.Count; i++)
        {
            // The template card is cloned and activated; the template itself is not changed here.
            var obj = GameObject.Instantiate(mItemLeft.gameObject, transPA).GetComponent<Item_KJ>();
            obj.GetComponent<RectTransform>().SetSizeWithCurrentAnchors(RectTransform.Axis.Vertical, itemDataLF.leftD[i].mH);
            obj.GetComponent<RectTransform>().anchoredPosition = new Vector2(obj.GetComponent<RectTransform>().anchoredPosition.x,height);
            obj.gameObject.SetActive(true);
            obj.Init(itemDataLF.leftD[i]);
            // Each card's height is subtracted after placing it, so the next card sits directly
            // below.
            height -= itemDataLF.leftD[i].mH;
        }
    }

    //刷新数据
    public void InitB(ItemDataLF itemDataLF)
    {
        transPB.DestroyChildren();
        if (itemDataLF.rightD == null || itemDataLF.rightD.Count == 0)
        {
            return;
        }
        float height = 0;
        // This is the mirror of InitA: the right column takes the top offset when lf is false.
        if (!itemDataLF.lf)
        {
            height = itemDataLF.top;
        }
        for (int i = 0; i < itemDataLF.rightD.Count; i++)
        {
            var obj = GameObject.Instantiate(mItemRight.gameObject, transPB).GetComponent<Item_KJ>();
            obj.GetComponent<RectTransform>().SetSizeWithCurrentAnchors(RectTransform.Axis.Vertical, itemDataLF.rightD[i].mH);
            obj.GetComponent<RectTransform>().anchoredPosition = new Vector2(obj.GetComponent<RectTransform>().anchoredPosition.x, height);
            obj.gameObject.SetActive(true);
            obj.Init(itemDataLF.rightD[i]);
            height -= itemDataLF.rightD[i].mH;
        }
    }

    public void SetBH(float h)
    {
        // Changes only the right template's y position and keeps its x.
        mItemRight.GetComponent<RectTransform>().anchoredPosition = new Vector2(mItemRight.GetComponent<RectTransform>().anchoredPosition.x,h);
    }
}
