/*
 * Drives one goods entry in an AR goods list. Init binds a model_goods, loads its thumbnail into
 * rawImage and decides whether the download button (jingdu) is shown. Pressing jingdu downloads
 * the goods model with a progress display and keeps the result in currObj. Clicking the entry
 * itself hands the goods and currObj to ARMgr for placement, showing puttingSprite until ARMgr's
 * callback restores the sprite saved in Start. Init with a different goods_id stops any running
 * model download and drops the previous model, so a reused entry does not carry over another
 * goods' model.
 */
using System.IO;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// AR商品项控制脚本
/// </summary>
public class Item_ARGoods_one : Item_H
{
    /// <summary> Img标签 </summary>
    public RawImage rawImage;
    /// <summary>这个物体上面的背景 </summary>
    public Image on;
    /// <summary>文字 </summary>
    public Text objName;
    /// <summary>下载界面 </summary>
    public GameObject loading;
    /// <summary>下载图片 </summary>
    public Image loadImg;
    /// <summary>下载文字 </summary>
    public Text loadT;
    /// <summary>进度 </summary>
    public Button jingdu;
    /// <summary> 上架时的图片</summary>
    public Sprite puttingSprite;

    /// <summary> 具体的数据</summary>
    private model_goods model_Goods;

    /// <summary>
    /// 拿来存储父物体上显示商品界面在上架时的图片
    /// </summary>
    private Sprite oldSprite;

    /// <summary>
    /// 异步任务加载图片
    /// </summary>
    private TaskX loadImageTask;

    /// <summary>
    /// 异步任务加载模型
    /// </summary>
    private TaskX loadObjTask;

    /// <summary>
    /// The sprite captured here is the one LoadObjToAr puts back after placement.
    /// </summary>
    void Start()
    {
        //默认他的精灵图
        oldSprite = on.sprite;
    }
    public override void Init<T>(T t)
    {
        base.Init(t);
        // t must be a model_goods; any other type gives null and the next line dereferences it.
        model_Goods = t as model_goods;
        //换了商品：停掉上一个商品的模型下载，不留它的模型
        if (id != model_Goods.goods_id)
        {
            // id starts at -1, so the first Init counts as a change of goods unless goods_id is
            // itself -1.
            if (loadObjTask != null)
            {
                loadObjTask.Stop();
            }
            currObj = null;
            loading.SetActive(false);
        }
        // id is updated only after the comparison above, so that comparison sees the previous
        // goods' id.
        id = model_Goods.goods_id;
        //判断是不是已经下载过的
        CheckLoaded();
        //保证每次刷新图片线清空图片，防止缓存
        rawImage.texture = null;
        url = model_Goods.images;
        // With no valid image url, a pending image load is stopped so that an earlier goods'
        // picture cannot land on this entry.
        if (url.IsValid())
        {
            LoadImg();
        }
        else if (loadImageTask != null)
        {
            loadImageTask.Stop();
        }
    }

    private ImageLoad imageLoad = new ImageLoad();
    public int id = -1;
    private string url = "";
    private HttPItemX httPItemX = new HttPItemX();

    private void OnEnable()
    {
        //点击商品的摆放功能
        GetComponent<Button>().onClick.AddListener(() => { Puting(); });
        jingdu.onClick.AddListener(LoadGoods);
    }

    private void OnDisable()
    {
        GetComponent<Button>().onClick.RemoveAllListeners();
        jingdu.onClick.RemoveListener(LoadGoods);
    }

    /// <summary>
    /// 检查并判断资源是下载过的
    /// </summary>
    private void CheckLoaded()
    {
        try
        {
            // Place 5 or 6 marks TexOrModel, which skips the local file check and also makes
            // LoadGoods return without downloading.
            if (model_Goods.place == 5 || model_Goods.place == 6)
            {
                TexOrModel = true;
            }
            else
            {
                TexOrModel = false;
            }
            if (TexOrModel == false)
            {
                //生成文件名
                string goodName = Util.GetSourceUrl(model_Goods);
                goodName = Util.GetFileNamePrefix(goodName);
                //获取路径 开始检查文件是否存在 如果存在就隐藏进度按钮        
                string path = Util.GetDirectory(Util.Directory_Goods, model_Goods.goods_id + "") + goodName;
                // If that file already exists, the button is hidden and loadGT is set, so
                // LoadGoods will not download it again.
                if (File.Exists(path))
                {
                    jingdu.gameObject.SetActive(false);
                    loadedGoods = true; //是否下载的标志位
                    loadGT = true; //是否下载的标志位
                }
                else
                {
                    jingdu.gameObject.SetActive(true);
                    loadedGoods = false;//是否下载的标志位
                    loadGT = false;//是否下载的标志位
                }
            }
            else
            {
                //大于4的都先不下载数据
                jingdu.gameObject.SetActive(false);
            }
        }
        catch
        {
            //失败了隐藏进度按钮
            jingdu.gameObject.SetActive(false);
        }
    }
    private bool loadedGoods = false;
    private bool TexOrModel = false;

    /// <summary>
    /// 负责点击后的下载
    /// </summary>
    private void LoadGoods()
    {
        if (TexOrModel)//大于4的都先不下载数据
        {
            return;
        }
        // loadGT stays true while a download runs and is cleared in the completion callback, so
        // repeated presses do not start a second download.
        if (loadGT)
        {
            return;
        }
        //ar的让其显示加载界面
        if (Util.GetSourceUrl(model_Goods).IsValid())
        {
            loadGT = true;
            loading.SetActive(true);
            if (loadObjTask != null)
            {
                loadObjTask.Stop();
            }


            //异步下载资源
            loadObjTask = new TaskX(httPItemX.LoadGoodsModel(model_Goods, (f) =>
            {
                // f is taken as a 0–1 fraction. For example, f = 0.456 gives a fill of 0.456 and
                // the text "46%".
                loadImg.fillAmount = f;
                loadT.text = Mathf.RoundToInt(f * 100) + "%";
            }, (obj) =>
            {
                //关掉显示页面
                loading.SetActive(false);
                //备份
                currObj = obj;
                //变为下载好了的按钮
                loadedGoods = true;
                on.enabled = true;
                jingdu.gameObject.SetActive(false);
                loadGT = false;
            }, true), true);
        }
    }
    /// <summary>
    /// 正在上架
    /// </summary>
    public void Puting()
    {
        //传入id与资源
        if (id == -1 || !ARMgr.Instance.IsCreate) return;
        // The entry shows puttingSprite while ARMgr places the object. Placement is refused until
        // an id is bound and ARMgr reports IsCreate.
        on.sprite = puttingSprite;
        LoadObjToAr();
    }
    /// <summary>
    /// 开始加载然后移动到ar上面生成
    /// </summary>
    private void LoadObjToAr()
    {
        // currObj is null if the model was never downloaded or the entry was re-bound to other
        // goods.
        ARMgr.Instance.PutObj(new ArGoodsMes(model_Goods, currObj), () =>
        {
            on.sprite = oldSprite;
        });
    }
    /// <summary>
    /// 提供出将数据
    /// </summary>
    /// <returns></returns>
    public model_goods GetSelectedData()
    {
        return model_Goods;
    }

    /// <summary>
    /// 负责图片的异步加载
    /// </summary>
    private void LoadImg()
    {
        if (loadImageTask != null)
        {
            loadImageTask.Stop();
        }
        //异步下载图片
        loadImageTask = new TaskX(imageLoad.LoadImageIE(Util.Directory_Goods, id.ToString(), url, (sp) =>
        {
            //这个的转化为了适应宽高变为了RawImg
            if (sp != null && rawImage != null)
            {
                // SetNativeSize makes the RectTransform match the texture's pixel size. SetSize
                // runs 0.01 s later and reads that rect to compute the scaled size. The string
                // passed to Invoke must match the method name.
                rawImage.texture = sp;
                this.rawImage.SetNativeSize();
                Invoke("SetSize", 0.01f);
                sp = null;
            }
        }), true);
    }
    /// <summary>
    /// 动态调整背景图片  适应背景
    /// </summary>
    private void SetSize()
    {
        var size = rawImage.transform.parent.GetComponent<RectTransform>().rect.size;
        Vector2 sizeauto = rawImage.GetComponent<RectTransform>().rect.size;
        // The image is scaled uniformly so that it covers its parent. Example: with a parent of
        // 200×100 and an image of 100×100, the ratios are 0.5 and 1, so the image is scaled by
        // width to 200×200 and overflows vertically.
        var newSize = sizeauto.x / size.x > sizeauto.y / size.y ?
            sizeauto * size.y / sizeauto.y :
            sizeauto * size.x / sizeauto.x;
        rawImage.GetComponent<RectTransform>().sizeDelta = newSize;
    }   
    /// <summary>
    /// 下载了的模型
    /// </summary>
    private GameObject currObj;
    /// <summary>
    /// 存储加载用于存储进度条显示数据是否下载
    /// </summary>
    private bool loadGT = false;
}
