/*
 * Shows the fixed `startLabels` followed by labels added at runtime as one line of text, and
 * places one clickable marker per label under `markTransP`. Every change rebuilds everything:
 * markers are destroyed, the text is regenerated, and the text width and the left offset of
 * `scrollT` are recomputed. Positions assume each character is one font size wide. A clicked
 * marker passes its index in the combined list to the parent Scroll_ARGoods.
 */
using DG.Tweening;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class Sys_Label : MonoBehaviour
{
    public Text mainText;
    public List<string> startLabels=new List<string>();
    public Transform scrollT;
    /// <summary>
    /// Added to the computed text width to give scrollT's left offset.
    /// </summary>
    public float scrollTZW = 92.2f;
    public float spacing = 25f;
    public float spacingEr = 6f;
    public float moreEr = 18f;
    public Transform markTransP;
    public GameObject markObj;

    private List<string> labels = new List<string>();
    private float tSize;
    void Start()
    {
        // Without a text or a marker prefab nothing is built, and Add and both Remove methods
        // check the same conditions.
        if (mainText == null || markObj == null)
        {
            return;
        }
        tSize = mainText.fontSize;
        DoUpdate();
    }

    public void Add(string str)
    {
        if (str == null||mainText==null||markObj==null)
        {
            return;
        }
        var csS = startLabels.Count;
        var ceC = labels.Count;
        // The text appended here is rebuilt by DoUpdate right after.
        mainText.text += str + "  ";
        labels.Add(str);

        DoUpdate();
    }

    public void RemoveLast()
    {
        if (mainText == null || markObj == null || labels.Count <= 0)
        {
            return;
        }
        labels.RemoveAt(labels.Count - 1);
        DoUpdate();
    }
    /// <summary>
    /// Keeps the first `id` runtime labels, counting within `labels` and not `startLabels`; with
    /// three labels and id 1, one label remains.
    /// </summary>
    public void RemoveLastAt(int id)
    {
        if (mainText == null || markObj == null || labels.Count <= 0)
        {
            return;
        }
        labels.RemoveRange(id, labels.Count - id);
        DoUpdate();
    }

    void DoUpdate()
    {
        var ElAll = new List<string>(startLabels);
        ElAll.AddRange(labels);

        MarkObjClear();
        mainText.text = InitTextAll(ElAll) ?? "";
    }

    /// <summary>
    /// Each marker's x is f = characters so far × tSize + spacing × index + spacingEr − er, and its
    /// width is the distance from the previous f. With tSize 20, spacing 25, spacingEr 6 and labels
    /// "AB", "C": the first f is 46 with width 52, and the second f is 91 with width 45.
    /// </summary>
    string InitTextAll(List<string> ls)
    {
        var sm = "";
        var sum = 0;
        var er = 0f;
        var last = -spacingEr;
        for (int i = 0; i < ls.Count; i++)
        {
            sm += ls[i] + "  ";
            sum += ls[i].Length;

            // Every label containing "/" shifts its own marker and all later ones back by moreEr.
            if (ls[i].Contains("/"))
            {
                er += moreEr;
            }
            var f = RectMarkl(sum, i, er);
            var ww = f - last;
            InitMarkObj(i, f, ww);
            last = f;
        }
        // This works out to total characters × tSize + spacing × label count − er.
        var tW = RectMarkl(sum, ls.Count, 0) - spacingEr - er;
        mainText.rectTransform.sizeDelta = new Vector2(tW, mainText.rectTransform.rect.height);
        var spW = scrollTZW + tW;
        scrollT.GetComponent<RectTransform>().offsetMin = new Vector2(spW, scrollT.GetComponent<RectTransform>().offsetMin.y);
        return sm;
    }

    float RectMarkl(int length, int i, float er = 0)
    {
        return length * tSize + spacing * i + spacingEr - er;
    }

    void InitMarkObj(int id, float f, float w)
    {
        var mE = Instantiate(markObj, markTransP);
        mE.GetComponent<RectTransform>().anchoredPosition = new Vector2(f, 0);
        mE.GetComponent<Item_ARTypeLayer>().Init(id, w, (i) =>
         {
             GetComponentInParent<Scroll_ARGoods>().SelectId(i);
         });
        mE.SetActive(true);
    }

    void RemoveLastMarkObj()
    {
        var st = markTransP.childCount;
        if (st - 1 > startLabels.Count - 1)
        {
            Destroy(markTransP.GetChild(markTransP.childCount - 1).gameObject);
        }
    }
    void MarkObjClear()
    {
        markTransP.DestroyChildren();
    }
}
