/*
 * Fills one featured-article card from a ralviliomes: title and description are cut short, and
 * date, view count and tag are filled in. The cover image is loaded asynchronously and sized to
 * cover its parent. Clicking the card passes the article_id to the callback given in Init. A title
 * longer than 20 characters keeps its first 19 plus "..."; a description longer than 25 keeps its
 * first 24 plus "...".
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 精选文字项控制器
/// </summary>
public class Item_JXText : MonoBehaviour
{
    /// <summary> 画布</summary>
    public RawImage rawImg;

    /// <summary>文章标题</summary>
    public Text objIntroA;

    /// <summary>文章内容</summary>
    public Text objIntroB;

    /// <summary>发布日期</summary>
    public Text objDate;
    /// <summary>标签</summary>
    public Text objLable;

    /// <summary>浏览次数</summary>
    public Text objSawCount;

    private System.Action<string> action;
    /// <summary>
    /// 存储异步加载图片
    /// </summary>
    private TaskX loadImageTask;

    /// <summary>
    /// 用于存储一个商家精选项
    /// </summary>
    private ralviliomes data;

    void Start()
    {
    }
    //点击这个子物体时触发
    private void OnEnable()
    {
        // The lambda reads data when the click happens, so it reports whichever article was bound
        // last.
        GetComponent<Button>().onClick.AddListener(() =>
        {
            if (data != null)
            {
                action?.Invoke(data.article_id);
            }
        });
    }

    private void OnDisable()
    {
        GetComponent<Button>().onClick.RemoveAllListeners();
    }
    /// <summary>
    /// 初始化方法
    /// </summary>
    /// <param name="_data"></param>
    /// <param name="_action"></param>
    public void Init(ralviliomes _data, System.Action<string> _action)
    {
        // Init is skipped for null data and for the article already shown. In that case a new
        // _action is ignored too, and the previous callback stays in place.
        if (_data == null || (data != null && data.article_id == _data.article_id))
        {
            return;
        }
        data = _data;
        action = _action;
        url = data.url;
        //标题字体三个点
        objIntroA.text = data.title.Length > 20 ? data.title.Substring(0, 19) + "..." : data.title; 
        //内容字体三个点
        objIntroB.text = data.description.Length > 25 ? data.description.Substring(0, 24) + "..." : data.description;
        //发布日期
        objDate.text = data.add_time;
        //浏览次数
        objSawCount.text = data.sum_see;
        //标签
        objLable.text = data.cat_name;
        // The texture's pixel size is passed to SetSize, which scales it uniformly to cover the
        // parent. For example, a 300×150 texture in a 100×100 parent becomes 200×100.
        LoadImg(_data.img, (sp) =>
        {
            rawImg.texture = sp; 
            //小调整
            SetSize(new Vector2(sp.width, sp.height));

        });
    }

    ImageLoad imageLoad = new ImageLoad();
    private string url = "";


    /// <summary>
    /// 异步加载图片
    /// </summary>
    /// <param name="_url"></param>
    private void LoadImg(string _url, System.Action<Texture2D> action)
    {
        if (loadImageTask != null)
        {
            loadImageTask.Stop();
        }
        // Any earlier load is stopped first, so a late image from a previous article cannot
        // replace the current one.
        loadImageTask = new TaskX(imageLoad.LoadImageIE(Util.Directory_Cache, "ralvilio_B", _url, (sp) =>
        {
            if (sp != null)
            {
                action?.Invoke(sp);
                sp = null;
            }
        }), true);
    }

    /// <summary>
    /// 图片大小微调
    /// </summary>
    /// <param name="_size"></param> 传入的大小值
    private void SetSize(Vector2 _size)
    {
        //获取rawImg.transform的父物体的RectTransform组件上面的Rect对象
        var size = rawImg.transform.parent.GetComponent<RectTransform>().rect.size;
        //运算新的高度
        var newSize = _size.x / size.x > _size.y / size.y ?
            _size * size.y / _size.y :
            _size * size.x / _size.x;

        //更新组件的信息
        rawImg.GetComponent<RectTransform>().sizeDelta = newSize;
    }

}
