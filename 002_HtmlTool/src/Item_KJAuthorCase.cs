/*
 * Binds one case card to either an authorPcase or an authorCcase record. Each Init clears the
 * field for the other kind, so at most one is set. The click handler reads whichever one is set as
 * the id and opens the "pt_kanjiacase" UI through X_UIDo. Image downloads run as a TaskX, and
 * starting a new one stops the previous one. This keeps a slow earlier load from landing on a card
 * that has since been rebound.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class Item_KJAuthorCase : MonoBehaviour
{
    private ImageLoad imageLoad = new ImageLoad();
    public RawImage img;
    public Text objNameT;
    public Text imgCountT;
    public GameObject mesObj;
    public Transform mesP;
    private TaskX loadImageTask;
    private authorPcase mDataP;
    private authorCcase mDataC;

    void Start()
    {
    }

    // 组件启用时调用
    void OnEnable()
    {
        GetComponent<Button>().onClick.AddListener(() =>
        {
            string kj_id = "";
            // Before any Init both fields are null, so the click returns without opening anything.
            if (mDataP == null && mDataC != null)
            {
                kj_id = mDataC.kj_id;
            }
            else if (mDataP != null && mDataC == null)
            {
                kj_id = mDataP.d_id;
            }
            else
            {
                return;
            }
            // UI跳转
            var v_do = new X_UIDo();
            var go = v_do.Message("pt_kanjiacase", kj_id);//参数 根据UI_ID 传递不同参数
            go.UISet(true,//是否保存数据到数据库
                            true,//是否需要保存数据记录
                            true,//是否加入到堆栈
                            false,//保存数据库、保存堆栈后，是否需要把该界面存放在容器中
                            false);//出发时，状态栈不退栈
            go.UISetInitWait(0.16f);//设置预加载时间0.16s
            go.UIInit(X_UIAnchorType.stretchAll,
                X_UIHierarchyType.panel,
                X_UIMoveType.Right);
            go.UIEnter(true);
            go.Del();
        });
    }

    // 组件禁用时调用
    void OnDisable()
    {
        GetComponent<Button>().onClick.RemoveAllListeners();
    }

    public void Init(authorPcase itemData)
    {
        // Rebinding the same instance is skipped, which avoids reloading the image and rebuilding
        // tags. The check compares references, so an equal but separate object still rebinds.
        if (mDataP == itemData)
        {
            return;
        }
        mDataP = itemData;
        mDataC = null;
        string tObjName = mDataP.d_name;//名字
        // Names longer than 21 characters keep their first 20 and gain "...".
        objNameT.text = tObjName.Length > 21 ? tObjName.Substring(0, 20) + "..." : tObjName;
        // The counter always starts at "1/" followed by the record's num.
        imgCountT.text = "1/" + mDataP.num;
        img.texture = null;
        LoadImg(mDataP.img_url, (Texture2D sp) =>
        {
            img.texture = sp;
            SetSize();
        });
        SetMesA(mDataP.attr);
    }

    public void Init(authorCcase itemData)
    {
        if (mDataC == itemData)
        {
            return;
        }
        mDataC = itemData;
        mDataP = null;
        string tObjName = mDataC.kj_name;//名字
        objNameT.text = tObjName.Length > 21 ? tObjName.Substring(0, 20) + "..." : tObjName;
        imgCountT.text = "1/" + mDataC.num;
        img.texture = null;
        LoadImg(mDataC.thumb_url, (Texture2D sp) =>
        {
            img.texture = sp;
            SetSize();
        });
        SetMesA(mDataC.attr);
    }

    void SetMesA(List<string> attr)
    {
        // Previous tags are destroyed first. An empty or null list leaves none, and no container
        // is hidden.
        mesP.DestroyChildren();
        if (attr == null || attr.Count == 0)
        {
            return;
        }
        for (int i = 0; i < attr.Count; i++)
        {
            var gobj = GameObject.Instantiate(mesObj, mesP);
            gobj.gameObject.SetActive(true);
            gobj.GetComponent<TextLength>().Init(attr[i]);
        }
    }

    //加载图片
    void LoadImg(string _url, Action<Texture2D> action)
    {
        // Stops the running download so only the latest binding's image can arrive.
        if (loadImageTask != null)
        {
            loadImageTask.Stop();
        }
        loadImageTask = new TaskX(imageLoad.LoadImageIE(Util.Directory_Cache, "kanjia_A", _url, (Texture2D sp) =>
        {
            if (sp != null)
            {
                action?.Invoke(sp);
            }
        }), true);
    }

    /// <summary>
    /// Uses the image rect's current size, not the texture's, and scales it to cover the parent
    /// while keeping its aspect ratio. For example, a 300x200 image in a 300x300 parent has ratios
    /// 1 and 0.67, so it scales by 300/200 to 450x300.
    /// </summary>
    void SetSize()
    {
        //计算原始size
        var p_size = img.transform.parent.GetComponent<RectTransform>().rect.size;
        var i_size = img.GetComponent<RectTransform>().rect.size;
        //作比得到最大值
        Vector2 _parentSize = (i_size.x / p_size.x) > (i_size.y / p_size.y) ? i_size * p_size.y / i_size.y : i_size * p_size.x / i_size.x;
        //宽高进行比
        img.GetComponent<RectTransform>().sizeDelta = _parentSize;
    }
}
