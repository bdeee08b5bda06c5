/*
 * Fills a detail card for one kanjiacase record: name, description, header info, attribute tags,
 * header image and an image carousel. A click on authorB opens an author panel with the record as
 * its message. Init skips null records and the record already shown, sizes the card and reports
 * that height to the caller. SetMesA rebuilds one tag per attr entry from the mesObj template. The
 * image that Start records from the scene is shown as a placeholder while each new header image
 * loads.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Xml.Serialization;
using System;

public class Item_KJCase : MonoBehaviour
{
    public PageScrollDisplay pageScrollDisplay;
    public RawImage img;
    public Text title;
    public Text intro;
    public Text objName;
    public GameObject mesObj;
    public Transform mesP;
    public Text mesT;
    public Text introbT;
    public Button authorB;
    public float baseHeight = 1170f;

    ImageLoad imageLoad = new ImageLoad();
    TaskX loadImageTask;
    kanjiacase mkanjiacase;
    Texture oldimg;


    void Start()
    {
        oldimg = img.texture;
    }

    void OnEnable()
    {
        authorB.onClick.AddListener(() => {
            new X_UIDo()
                .Message("pt_kanjiaauthor", mkanjiacase)
                .UISet(true, true, true, false, false)
                .UIInit(X_UIAnchorType.stretchAll, X_UIHierarchyType.panel, X_UIMoveType.Right)
                .UIEnter()
                .Del();
        });
    }

    void OnDisable()
    {
        authorB.onClick.RemoveAllListeners();
    }

    public void Init(kanjiacase kanjiacase, Action<float> action = null)
    {
        // Rebinding the same d_id does nothing, so the height is not recomputed and the callback
        // is not called again.
        if(kanjiacase == null || (mkanjiacase != null && mkanjiacase.d_id == kanjiacase.d_id) )
        {
            return;
        }
        mkanjiacase = kanjiacase;

        title.text = mkanjiacase.d_name;
        intro.GetComponent<TextLength>().Init(mkanjiacase.d_desc);

        // The card height is baseHeight plus the description's height as read right after
        // TextLength.Init. For example, the default 1170 plus a 230-unit description gives 1400,
        // which is also passed to action.
        var height = baseHeight + intro.GetComponent<RectTransform>().rect.height;
        GetComponent<RectTransform>().SetSizeWithCurrentAnchors(RectTransform.Axis.Vertical, height);

        objName.GetComponent<TextLength>().Init(mkanjiacase.head_name);
        mesT.text = mkanjiacase.city + " | " + mkanjiacase.head_lable;
        var intro2 = mkanjiacase.d_title;
        // Taglines over 40 characters keep their first 39 plus "...".
        introbT.text = intro2.Length > 40 ? intro2.Substring(0, 39) + "..." : intro2;

        SetMesA();

        img.texture = oldimg;
        LoadImg(mkanjiacase.head_img, (sp) => {
            img.texture = sp;
            sp = null;
        });

        if(action!=null)
        {
            action(height);
        }

        pageScrollDisplay.Init(mkanjiacase.img_list);
    }

    void SetMesA()
    {
        // Old tags are destroyed first, even when the new record has no attributes, so tags from a
        // previous record never remain.
        TransformExtension.DestroyChildren(mesP);
        if (mkanjiacase == null || mkanjiacase.attr == null || mkanjiacase.attr.Count == 0)
        {
            return;
        }
        for (int i = 0; i < mkanjiacase.attr.Count; i++)
        {
            var obj = GameObject.Instantiate(mesObj, mesP);
            // Each copy is activated explicitly, so the template itself can stay hidden.
            obj.gameObject.SetActive(true);
            obj.GetComponent<TextLength>().Init(mkanjiacase.attr[i]);
        }
    }

    void LoadImg(string _url, Action<Texture2D> action)
    {
        if (loadImageTask != null)
        {
            loadImageTask.Stop();
        }
        var ie = imageLoad.LoadImageIE(Util.Directory_Cache,"kanjia_A", _url, (sp) =>
        {
            if (sp != null)
            {
                if (action != null)
                {
                    action(sp);
                }
                sp = null;
            }
        });
        loadImageTask = new TaskX(ie);
    }

}
