using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 主菜单子项控制器
/// </summary>
public class Item_Cat : MonoBehaviour
{
    /// <summary>头像 </summary>
    public RawImage headImg;
    /// <summary>名字 </summary>
    public Text objName;
    private System.Action<ralviliocat> action;

    private ImageLoad imageLoad = new ImageLoad();
    /// <summary>
    /// 存储异步任务
    /// </summary>
    private TaskX loadImageTask;
    /// <summary>
    /// 存储一个商户列表信息
    /// </summary>
    private ralviliocat mralviliocat;
    /// <summary>
    /// 存储 url 地址
    /// </summary>
    private string url = "";
    void Start()
    {
    }
    private void OnEnable()
    {

        // The lambda reads mralviliocat at click time, so a later Init changes what is reported
        // without rebinding.
        GetComponent<Button>().onClick.AddListener(() => { action?.Invoke(mralviliocat); });
    }

    private void OnDisable()
    {
        // This clears every runtime listener on the button, not only the one added in OnEnable.
        GetComponent<Button>().onClick.RemoveAllListeners();
    }
    /// <summary>
    /// 初始化方法
    /// </summary>
    /// <param name="_ralviliocat"></param>
    /// <param name="_action"></param>
    public void Init(ralviliocat _ralviliocat, System.Action<ralviliocat> _action)
    {
        mralviliocat = _ralviliocat;
        // Null data returns early. The action, url, name and icon from the previous Init stay as
        // they were.
        if (mralviliocat == null) return;

        url = mralviliocat.url;
        action = _action;
        objName.text = mralviliocat.cat_name;
        LoadImg(mralviliocat.icon, (sp) =>
        {
            headImg.texture = sp;
        });
    }

    /// <summary>
    /// 协程图片  
    /// </summary>
    /// <param name="_url"></param>
    private void LoadImg(string _url, System.Action<Texture2D> action)
    {
        // Each item keeps one image task. The previous task is stopped before a new one starts.
        if (loadImageTask != null)
        {
            loadImageTask.Stop();
        }
        //异步下载图片
        loadImageTask = new TaskX(imageLoad.LoadImageIE(Util.Directory_Cache, "ralvilio_C", _url, (sp) =>
        {
            // A null texture is ignored, so headImg keeps whatever it showed before.
            if (sp != null)
            {
                action?.Invoke(sp);
            }
            sp = null;
        }), true);
    }
}
