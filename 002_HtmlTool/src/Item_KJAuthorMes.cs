/*
 * Shows one author's detail rows inside a list item, using one set of text fields for both kinds.
 * Each Init rewrites the two row labels and then sets the item height. Personal authors get two
 * rows and the fixed baseHeightA. Company authors also show cObj and an introduction, with height
 * baseHeightB plus the introduction's rendered height. If the item sits in a SuperScrollView list,
 * the list is told its size changed, and then the optional callback runs.
 */
using UnityEngine;
using UnityEngine.UI;

public class Item_KJAuthorMes : MonoBehaviour
{
    public float baseHeightA = 480;
    public float baseHeightB = 841.3f;
    public Text afT;
    public Text bfT;

    public GameObject cObj;
    public Text aT;
    public Text bT;
    public Text cT;
    public Text dT;
    private authorpersonal mauthorpersonal;
    private authorcompany mauthorcompany;
    void Start()
    {
    }
    public void Init(authorpersonal _authorpersonal, System.Action action)
    {
        // Skips a null author and the same id already shown, which keeps scroll rebinding from
        // resizing the item again. Each kind forgets the other, so switching back shows it again.
        if (_authorpersonal == null || (mauthorpersonal != null && mauthorpersonal.id == _authorpersonal.id))
        {
            return;
        }
        mauthorpersonal = _authorpersonal;
        mauthorcompany = null;
        afT.text = "从业年限";
        bfT.text = "擅长空间";
        cObj.SetActive(false);
        // The introduction field is emptied because personal authors have none.
        dT.text = "";
        aT.text = mauthorpersonal.des_working_time;
        bT.text = mauthorpersonal.des_style;
        GetComponent<RectTransform>().SetSizeWithCurrentAnchors(RectTransform.Axis.Vertical, baseHeightA);
        var loopListViewItem2 = GetComponent<SuperScrollView.LoopListViewItem2>();
        // Outside a LoopListView2 the resize is only local. Inside one, the list is told this
        // index changed so later items move.
        if (loopListViewItem2 != null)
        {
            GetComponentInParent<SuperScrollView.LoopListView2>().OnItemSizeChanged(loopListViewItem2.ItemIndex);
        }
        // The callback runs only when data was applied; null or same-id calls return before it.
        if (action != null)
        {
            action();
        }
    }

    public void Init(authorcompany _authorcompany, System.Action action)
    {
        if (_authorcompany == null || (mauthorcompany != null && mauthorcompany.id == _authorcompany.id))
        {
            return;
        }
        mauthorcompany = _authorcompany;
        mauthorpersonal = null;
        afT.text = "服务地区";
        bfT.text = "联系电话";
        cObj.SetActive(true);
        aT.text = mauthorcompany.city_name;
        bT.text = mauthorcompany.phone;
        cT.text = mauthorcompany.address;
        // The introduction is set through TextLength first, because the height below reads dT's
        // rect right afterward. For example, an introduction 120 tall gives 841.3 + 120 = 961.3.
        dT.GetComponent<TextLength>().Init(mauthorcompany.introduce);
        GetComponent<RectTransform>().SetSizeWithCurrentAnchors(RectTransform.Axis.Vertical, baseHeightB + dT.rectTransform.rect.height);
        var loopListViewItem2 = GetComponent<SuperScrollView.LoopListViewItem2>();
        if (loopListViewItem2 != null)
        {
            GetComponentInParent<SuperScrollView.LoopListView2>().OnItemSizeChanged(loopListViewItem2.ItemIndex);
        }
        if (action != null)
        {
            action();
        }
    }
}
