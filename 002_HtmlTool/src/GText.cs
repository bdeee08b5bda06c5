/*
 * Builds a vertical stack of text blocks and images inside `content` from a list of `GTexts`
 * entries, cloning `textObj` for text entries and `rawImageObj` for image entries. `Init` clears
 * the old children and then adds one child per entry, using the entry's index for its name and its
 * sibling order. After each child is added, `RectHeight` lays out every active child top-down with
 * gaps and resizes this object's own `RectTransform`, raising `OnHeightChange` when the height
 * differs. Image entries load their texture asynchronously through `NetMgr`, so the layout is
 * redone when each texture arrives.
 */
using Newtonsoft.Json.Converters;
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

[AddComponentMenu("UI/GText", 37)]
public class GText : MonoBehaviour
{
    [SerializeField]
    private Transform content = null;
    [SerializeField]
    private GameObject textObj = null;
    [SerializeField]
    private GameObject rawImageObj = null;

    /// <summary>
    /// Raised with the new total height each time `RectHeight` arrives at a height different from
    /// the last one applied.
    /// </summary>
    public UnityEventSys.E_float OnHeightChange = new UnityEventSys.E_float();

    /// <summary>
    /// Padding for the layout: x is the left inset, y the right inset, z the space above the first
    /// child and w the space below the last child.
    /// </summary>
    public Vector4 rectT = Vector4.one * 20;
    /// <summary>
    /// Vertical gap inserted after each active child in `RectHeight`.
    /// </summary>
    public float space = 20;
    /// <summary>
    /// When `lessBold` is on, text entries with fewer characters than this are bolded. With 6,
    /// "Title" (5 chars) becomes bold but "Heading" (7) does not.
    /// </summary>
    public int lessBoldCount = 6;
    public bool lessBold = false;

    [Space(10)]
    public bool isScreenWidth = true;

    /// <summary>
    /// Height last applied to this `RectTransform`. `RectHeight` compares against it so the resize
    /// and the event happen only on a real change.
    /// </summary>
    private float currheight;


    private void Start()
    {
        // Text templates stretch across the top edge, so their horizontal offsets act as the left
        // and right insets set in `InitText`. Image templates are pinned at top centre and are
        // sized explicitly in `RectSize`.
        if (textObj)
        {
            textObj.GetComponent<RectTransform>().anchorMin = Vector2.up;
            textObj.GetComponent<RectTransform>().anchorMax = Vector2.one;
            textObj.GetComponent<RectTransform>().pivot = new Vector2(0.5f, 1);
        }
        if (rawImageObj)
        {
            rawImageObj.GetComponent<RectTransform>().anchorMin = new Vector2(0.5f, 1);
            rawImageObj.GetComponent<RectTransform>().anchorMax = new Vector2(0.5f, 1);
            rawImageObj.GetComponent<RectTransform>().pivot = new Vector2(0.5f, 1);
        }
    }

    private void Update()
    {

    }


    public void Init(List<GTexts> gTexts)
    {
        // A null list is ignored and leaves the existing children in place. An empty list still
        // clears them.
        if (gTexts == null)
            return;
        Clear();
        for (int i = 0; i < gTexts.Count; i++)
        {
            if (gTexts[i].GorT)
            {
                InitG(gTexts[i], i);
            }
            else
            {
                InitText(gTexts[i], i);
            }
        }
    }

    private void InitText(GTexts gTexts, int n)
    {
        if (textObj == null)
            return;
        var go = Instantiate(textObj, this.content);
        go.name = "GTt_" + n;
        go.transform.SetSiblingIndex(n);
        go.SetActive(true);

        // An optional prefix wrapped in a fully transparent color tag, which shows as blank space
        // at the start of the text.
        var space = gTexts.space ? "<color=#FFFFFF00>一一</color>" : "";
        var content = space + gTexts.content;//换行间距调整
        // The bold branch rebuilds the string from the raw content, so it keeps the prefix and
        // wraps only the entry text in `<b>`.
        if (gTexts.bold || (gTexts.content.Length < lessBoldCount && lessBold))
        {
            content = space + "<b>" + gTexts.content + "</b>";
        }
        // Repeats the prefix after every line break, so each line of a multi-line entry gets the
        // same leading gap.
        content = content.Replace("\n", "\n" + space);
        go.GetComponent<Text>().fontSize = gTexts.fontsize;
        go.GetComponent<TextLength>().Init(content);


        var rect = go.GetComponent<Text>().rectTransform.rect;
        // Only the horizontal parts of the offsets change: the right edge moves in by `rectT.y`
        // and the left edge by `rectT.x`, while the vertical offsets are kept.
        go.GetComponent<Text>().rectTransform.offsetMax = new Vector2(-rectT.y, go.GetComponent<Text>().rectTransform.offsetMax.y);
        go.GetComponent<Text>().rectTransform.offsetMin = new Vector2(rectT.x, go.GetComponent<Text>().rectTransform.offsetMin.y);

        // Relayouts all children, including this new one, and updates the total height.
        var y = RectHeight();
    }

    private void InitG(GTexts gTexts, int n)
    {
        if (rawImageObj == null)
            return;

        // Measured before the clone exists, so the result is the bottom of the current stack,
        // which is where the new image is first placed.
        var length = RectHeight();

        var go = Instantiate(rawImageObj, content);
        go.name = "GTg_" + n;
        go.transform.SetSiblingIndex(n);
        go.GetComponent<RectTransform>().anchoredPosition = new Vector2(go.GetComponent<RectTransform>().anchoredPosition.x, -length);
        go.SetActive(true);

        NetMgr.Instance.LoadImage(Util.Directory_Cache, "GText", gTexts.content, sp =>
        {
            // The child may have been destroyed by `Clear` before the load finished, so the
            // callback checks it first. The texture is assigned even when it is null, but it is
            // sized only when present.
            if (go != null && go.GetComponent<RawImage>())
            {
                go.GetComponent<RawImage>().texture = sp;
                if (sp != null)
                {
                    RectSize(go.GetComponent<RawImage>(), new Vector2(sp.width, sp.height));
                }
                // The image height has changed, so every child below it is moved and the total
                // height is recomputed.
                RectHeight();
            }
            sp = null;
        });
    }

    public void Clear()
    {
        content.DestroyChildren();
    }


    /// <summary>
    /// Walks the children in sibling order and skips inactive ones. Example: z=20, space=20,
    /// heights 100 and 50 put the first child at -20 and the second at -140, ending with h=210.
    /// With w=20 the object becomes 230 tall. The return value leaves out the bottom padding w.
    /// </summary>
    private float RectHeight()
    {
        var h = 0f + rectT.z;
        for (int i = 0; i < content.childCount; i++)
        {
            if (content.GetChild(i).gameObject.activeInHierarchy)
            {
                content.GetChild(i).GetComponent<RectTransform>().anchoredPosition = new Vector2(content.GetChild(i).GetComponent<RectTransform>().anchoredPosition.x, -h);
                h = h + (content.GetChild(i).GetComponent<RectTransform>().rect.height + space);
            }
        }

        if (currheight != h + rectT.w)
        {
            currheight = h + rectT.w;
            GetComponent<RectTransform>().SetSizeWithCurrentAnchors(RectTransform.Axis.Vertical, currheight);
            OnHeightChange?.Invoke(currheight);
        }


        return h;
    }

    private void RectSize(RawImage rawImage, Vector2 size)
    {
        // Usable width is the content width minus both horizontal insets.
        var width = content.GetComponent<RectTransform>().rect.width - rectT.x - rectT.y;
        Vector2 sizeTemp;
        // With `isScreenWidth`, the image is scaled to fill the width while keeping its aspect
        // ratio. Otherwise only wider images shrink. Example with width 400: a 200x100 image
        // becomes 400x200 or stays 200x100, and an 800x400 image becomes 400x200 either way.
        if (isScreenWidth)
            sizeTemp = width * size / size.x;
        else
            sizeTemp = width > size.x ? size : width * size / size.x;
        rawImage.rectTransform.sizeDelta = sizeTemp;
    }
}

/// <summary>
/// Read-only description of one block. `GorT` true marks an image whose `content` is handed to
/// `NetMgr.LoadImage`, and false marks text shown with `fontsize`, `bold` and the `space` prefix.
/// </summary>
public class GTexts
{
    private bool _gort = false;

    public bool GorT
    {
        get
        {
            return _gort;
        }
    }

    private string _content = "";
    private bool _bold = false;
    private bool _space = false;
    private int _fontsize = 14;

    public string content
    {
        get
        {
            return _content;
        }
    }

    public int fontsize
    {
        get
        {
            return _fontsize;
        }
    }

    public bool bold
    {
        get
        {
            return _bold;
        }
    }

    public bool space
    {
        get
        {
            return _space;
        }
    }

    public GTexts()
    {

    }

    public GTexts(string content, int fontsize, bool space = false, bool bold = false, bool gort = false)
    {
        this._content = content;
        this._gort = gort;
        this._fontsize = fontsize;
        this._bold = bold;
        this._space = space;
    }
}
