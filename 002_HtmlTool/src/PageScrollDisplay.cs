/*
 * Builds a paged view of web items and keeps a page indicator in step with it. Init clears the
 * PagedRect, waits briefly, sizes the indicator for the new count, then adds one page per entry
 * and initialises its Item_PageScrollWeb. While enabled, each page change selects the matching
 * indicator and shows only the current page and its neighbours. togStyle picks the indicator: a
 * row of toggles or a "current/total" label.
 */
using System;
using System.Collections.Generic;
using UI.Pagination;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public class PageScrollDisplay : MonoBehaviour
{
    public GameObject pageObj;
    public Transform pageP;
    public PagedRect pagerect;

    void Start()
    {
        DoStyle();
    }

    void OnEnable()
    {
        // Paired with the removal in OnDisable, so the display reacts to page changes only while
        // enabled.
        pagerect.PageChangedEvent.AddListener(OnPageChanged);
    }

    void OnDisable()
    {
        pagerect.PageChangedEvent.RemoveListener(OnPageChanged);
    }

    public enum TogStyle
    {
        togPoint,
        togText,
    }
    public TogStyle togStyle;

    [Space(10)]
    public GameObject togObj;
    public Transform togP;

    [Space(10)]
    public GameObject TogObj;
    public Text togT;
    public float togSpacing = 10f;
    /// <summary>
    /// Page count from the last Init, used as the total in the text indicator.
    /// </summary>
    private int mCount;

    private void DoStyle()
    {
        // Only the label object is switched here; the point toggles under togP are created and
        // shown by ReSetTogs.
        switch (togStyle)
        {
            case TogStyle.togPoint:
                TogObj.SetActive(false);
                break;
            case TogStyle.togText:
                TogObj.SetActive(true);
                break;
        }
    }

    /// <summary>
    /// Each key becomes the item's path and each value its URL; the same _action goes to every
    /// item.
    /// </summary>
    public async void Init(Dictionary<string,string> urls, Action<string> _action=null)
    {
        mCount = urls.Count;
        pagerect.RemoveAllPages(true);
        // Old pages are cleared before this 0.1 second wait, and the indicator and new pages are
        // built after it.
        await new WaitForSeconds(0.1f);
        ReSetTogs(urls.Count);
        foreach (var item in urls)
        {
            var pageObj = Instantiate(this.pageObj, pageP);
            // The page is added before the null check, so a skipped entry still takes a page slot
            // and counts in the page numbering.
            pagerect.AddPage(pageObj.GetComponent<Page>());
            if (item.Key == null)
                continue;
            var path = item.Key;
            pageObj.GetComponent<Item_PageScrollWeb>().Init(item.Key, _actUrl: _action, _url: item.Value);
        }
    }
    /// <summary>
    /// Same flow as the dictionary overload, with each string as the path and no URL.
    /// </summary>
    public async void Init(List<string> urls, Action<string> _action = null)
    {
        mCount = urls.Count;
        pagerect.RemoveAllPages(true);
        await new WaitForSeconds(0.1f);
        ReSetTogs(urls.Count);
        for (int i = 0; i < urls.Count; i++)
        {
            var pageObj = Instantiate(this.pageObj, pageP);
            pagerect.AddPage(pageObj.GetComponent<Page>());
            if (urls[i] == null) 
                continue;
            var path = urls[i];
            pageObj.GetComponent<Item_PageScrollWeb>().Init(urls[i], _actUrl: _action, _url: null);
        }
    }



    void OnPageChanged(Page currpage, Page prePage)
    {
        // PageNumber is treated as one-based and shifted down by one to index the toggles.
        var selectInt = currpage.PageNumber;
        var next = currpage.PageNumber.GetNext(1, pagerect.Pages.Count);
        var last = currpage.PageNumber.GetLast(1, pagerect.Pages.Count);

        SelectTog(selectInt - 1);
        for (int i = 0; i < pagerect.Pages.Count; i++)
        {
            var pageNumber = pagerect.Pages[i].PageNumber;
            // Only pages whose number equals the current one or the values from GetNext and
            // GetLast are shown; every other page is hidden.
            if (pageNumber == selectInt || pageNumber == next || pageNumber == last)
            {
                pagerect.Pages[i].GetComponent<Item_PageScrollWeb>().ShowOrHide(true);
            }
            else
            {
                pagerect.Pages[i].GetComponent<Item_PageScrollWeb>().ShowOrHide(false);
            }
        }
    }
    private void SelectTog(int i)
    {
        switch (togStyle)
        {
            case TogStyle.togPoint:
                // An index outside the toggle children is ignored and leaves the selection
                // unchanged.
                if (togP.childCount > i && i >= 0)
                    togP.GetChild(i).GetComponent<Toggle>().isOn = true;
                break;
            case TogStyle.togText:
                // With index 2 and mCount 5 the label reads "3/5".
                togT.text = $"{i + 1}/{mCount}";
                break;
        }
    }

    /// <summary>
    /// 重新设置页数标记
    /// </summary>
    /// <param name="count"></param>
    private void ReSetTogs(int count)
    {
        // A zero or negative count leaves the indicator and selection as they were.
        if (count <= 0)
            return;
        switch (togStyle)
        {
            case TogStyle.togPoint:
                {
                    var contain = togP.childCount;
                    // Existing toggle children are reused: the first count are activated and the
                    // rest deactivated, none destroyed.
                    for (int i = 0; i < contain; i++)
                    {
                        if (i > count - 1)
                        {
                            if (togP.GetChild(i).gameObject.activeInHierarchy)
                                togP.GetChild(i).gameObject.SetActive(false);
                        }
                        else
                        {
                            if (!togP.GetChild(i).gameObject.activeInHierarchy)
                                togP.GetChild(i).gameObject.SetActive(true);
                        }
                    }
                    // Only the shortfall is created, e.g. 3 children for 5 pages adds 2.
                    if (contain < count)
                    {
                        for (int i = 0; i < count - contain; i++)
                        {
                            Instantiate(togObj, togP).SetActive(true);
                        }
                    }
                    var togpRect = togP.parent.GetComponent<RectTransform>().rect;
                    float togpWidth = togpRect.width;
                    var togoRect = togObj.GetComponent<RectTransform>().rect;
                    float togoWidth = togoRect.width;
                    // The spacing is changed only when the row would be wider than the parent, and
                    // then set so the toggles exactly fill it: parent 300, toggle 20, togSpacing
                    // 10, 12 pages gives 30*11+20 = 350 > 300, so spacing = 280/11-20 ≈ 5.45.
                    if ((togoWidth + togSpacing) * (count - 1) + togoWidth > togpWidth)
                    {
                        var spacing = (togpWidth - togoWidth) / (count - 1) - togoWidth;
                        togP.GetComponent<HorizontalLayoutGroup>().spacing = spacing;
                    }
                }
                break;
            default:
                break;
        }
        // Selects the first page's toggle or label after each rebuild.
        SelectTog(0);
    }
}
