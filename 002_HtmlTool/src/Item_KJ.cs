/*
 * Binds one card to an ItemData record and shows its name, hot number, cover, head image,
 * attribute tags and short description. Init stores the record in mData, which every later step
 * reads. Textures already held on the record are used at once; otherwise LoadImg queues a download
 * on TaskMgr. Each download callback checks that the card still holds the same record before
 * assigning. A button click sends the record's id to the nearest parent PT_KanJia, or else
 * PT_KanJiaCase, so Init must run before the card is clicked.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class Item_KJ : MonoBehaviour
{
    // 定义URL
    private string url = "";
    //预制体
    public GameObject mesObj;
    public Transform mesP;
    [Space(10)]
    public float itemX = 486;
    public RawImage rawImage;
    public RawImage headImg;
    public Text objName;
    public Text intro;
    public Text likesCount;
    [Space(10)]
    public GameObject mesAObj;
    public GameObject mesBObj;
    public GameObject mesCObj;
    // 定义私有变量来存储数据
    private ItemData mData;
    //图片加载
    private Action<float> imgLoaded;
    private ImageLoad imageLoad;
    void Start()
    {
    }

    //刷新数据
    public void Init(ItemData itemData)
    {
        //数据
        mData = itemData;
        url = mData.mKanjiames.url;//url id
        string tObjName = mData.mKanjiames.name;//名字
        // Names longer than 7 characters keep their first 6 and gain "...": a 10-character name
        // shows 6 characters plus the dots, while a 7-character name shows whole.
        objName.text = tObjName.Length > 7 ? tObjName.Substring(0, 6) + "..." : tObjName;
        var lenObj = likesCount.GetComponent<TextLength>();
        lenObj.Init(mData.mKanjiames.hot_number);
        //贴图
        rawImage.texture = null;
        headImg.texture = null;
        if (itemData.mImgHead == null)
        {
            LoadImg(mData.mKanjiames.img, (Texture2D sp) =>
            {
                // The callback can arrive after this card is destroyed or re-bound to other data,
                // so the target and the data are checked before assigning.
                if (headImg != null && mData == itemData)
                {
                    headImg.texture = sp;
                }
            });
        }
        else
        {
            headImg.texture = itemData.mImgHead;
        }
        if (itemData.mImg == null)
        {
            LoadImg(mData.mKanjiames.cover_img, (Texture2D sp) =>
            {
                if (rawImage != null && mData == itemData)
                {
                    rawImage.texture = sp;
                    // The size comes from heights already stored on the record: mImgH for the
                    // image and mImgHM for its parent. The texture's own dimensions are not used.
                    SetSize(itemData.mImgH,itemData.mImgHM);
                }
            });
        }
        else
        {
            rawImage.texture = itemData.mImg;
            SetSize(itemData.mImgH, itemData.mImgHM);
        }
        RectTool.UpdateImgMat(ref headImg);
        SetMesA();
        SetMesB();
    }

    void SetMesA()
    {
        // Old tags are destroyed before rebuilding, so binding the card again does not duplicate
        // them. The hidden mesObj template is cloned once per attribute under mesP.
        mesP.DestroyChildren();
        if (mData == null || mData.mKanjiames.attr == null || mData.mKanjiames.attr.Count == 0)
        {
            mesAObj.SetActive(false);
            return;
        }
        for (int i = 0; i < mData.mKanjiames.attr.Count; i++)
        {
            var gobj = GameObject.Instantiate(mesObj, mesP);
            gobj.gameObject.SetActive(true);
            gobj.GetComponent<TextLength>().Init(mData.mKanjiames.attr[i]);
        }
        mesAObj.SetActive(true);
    }

    void SetMesB()
    {
        intro.text = "";
        if (mData == null || !mData.mKanjiames.desc.IsValid())
        {
            mesBObj.SetActive(false);
            return;
        }
        var str = mData.mKanjiames.desc;
        // A description longer than 26 characters keeps its first 25 and gains "...".
        intro.text = str.Length > 26 ? str.Substring(0, 25) + "..." : str;
        mesBObj.SetActive(true);
    }
    // 组件启用时调用
    void OnEnable()
    {
        // The listener is added on enable, and every runtime listener is removed on disable, so
        // toggling the card does not stack click handlers.
        GetComponent<Button>().onClick.AddListener(() => {
            LoadGoods();
        });
    }

    // 组件禁用时调用
    void OnDisable()
    {
        GetComponent<Button>().onClick.RemoveAllListeners();
    }

    //界面跳转
    void LoadGoods()
    {
        // PT_KanJia is checked first, so if both parents exist only it gets the id. If neither
        // exists, the click does nothing.
        if (GetComponentInParent<PT_KanJia>())
        {
            GetComponentInParent<PT_KanJia>().OnGoodsB(mData.mKanjiames.id.ToStringSafe());
            return;
        }
        if (GetComponentInParent<PT_KanJiaCase>())
        {
            GetComponentInParent<PT_KanJiaCase>().OnGoodsB(mData.mKanjiames.id.ToStringSafe());
        }
    }

    //加载图片
    void LoadImg(string _url, Action<Texture2D> action)
    {
        // A single ImageLoad is created on first use and reused for every later request from this
        // card.
        if (imageLoad == null)
        {
            imageLoad = new ImageLoad();
        }
        // 创建一个并加入队列的异步任务。最大时间上限5秒，最大重试次数3次
        TaskMgr.IEX task = new TaskMgr.IEX(imageLoad.LoadImageIE(Util.Directory_Cache, "kanjia_A", _url, (Texture2D sp) =>
        {
            // A null texture is dropped without calling the callback, so a failed load leaves the
            // image cleared.
            if (sp != null)
            {
                action?.Invoke(sp);
            }
        }));
        X_SingletonMonoBehaviour<TaskMgr>.Instance.AddIEX(task, 5, 3);
    }

    //设置样式
    void SetSize(float h0,float h1)
    {
        //给界面赋值
        rawImage.GetComponent<RectTransform>().SetSizeWithCurrentAnchors(RectTransform.Axis.Vertical, h0);
        // The image's parent gets its own height, h1, separate from the image height, h0.
        rawImage.transform.parent.GetComponent<RectTransform>().SetSizeWithCurrentAnchors(RectTransform.Axis.Vertical, h1);
    }
}
