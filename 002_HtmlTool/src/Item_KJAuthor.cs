/*
 * Fills an author header for either a personal or a company author. The matching Init hides the
 * other kind's panel and shows only the matching message toggle. Banner and head images are
 * fetched through NetMgr and then sized against their parent rect. The three toggles report to the
 * parent Scroll_LoadMoreDownAuthor: the two message toggles pass true to ShowAB and the case
 * toggle passes false. These listeners exist only while the object is enabled.
 */
using UnityEngine;
using UnityEngine.UI;

public class Item_KJAuthor : MonoBehaviour
{
    public RawImage img;
    public RawImage headI;
    public Text companyNameT;
    public Text companyCityT;
    public Text personalNameT;
    public Text personalIntroT;
    public Text countT;
    public Toggle mesCT;
    public Toggle mesPT;
    public Toggle caseT;
    public GameObject companyObj;
    public GameObject personalObj;
    private authorpersonal mauthorpersonal;
    private authorcompany mauthorcompany;

    void Start()
    {
    }

    void OnEnable()
    {
        mesCT.onValueChanged.AddListener((bool b) =>
        {
            // Only the switch-on event is forwarded, so turning a toggle off sends nothing to the
            // parent.
            if (b)
            {
                GetComponentInParent<Scroll_LoadMoreDownAuthor>().ShowAB(true);
            }
        });
        mesPT.onValueChanged.AddListener((bool b) =>
        {
            if (b)
            {
                GetComponentInParent<Scroll_LoadMoreDownAuthor>().ShowAB(true);
            }
        });
        caseT.onValueChanged.AddListener((bool b) =>
        {
            if (b)
            {
                GetComponentInParent<Scroll_LoadMoreDownAuthor>().ShowAB(false);
            }
        });
    }

    void OnDisable()
    {
        mesPT.onValueChanged.RemoveAllListeners();
        mesCT.onValueChanged.RemoveAllListeners();
        caseT.onValueChanged.RemoveAllListeners();
    }
    // 个人创作者
    public void Init(authorpersonal _authorpersonal)
    {
        mauthorpersonal = _authorpersonal;
        // A null author is still stored, but the UI keeps whatever it showed before.
        if (mauthorpersonal == null)
        {
            return;
        }
        personalNameT.text = mauthorpersonal.des_name;
        countT.text = mauthorpersonal.des_number;
        personalIntroT.text = mauthorpersonal.des_title;

        companyObj.SetActive(false);
        personalObj.SetActive(true);
        // Personal authors show mesPT and hide mesCT; the company Init does the opposite.
        mesPT.gameObject.SetActive(true);
        mesCT.gameObject.SetActive(false);
        LoadImg(mauthorpersonal.banner_img, img, mauthorpersonal.thumb_url, headI);
    }
    // 企业创作者
    public void Init(authorcompany _authorcompany)
    {
        mauthorcompany = _authorcompany;
        if (mauthorcompany == null)
        {
            return;
        }
        companyNameT.text = mauthorcompany.name;
        countT.text = mauthorcompany.design_num;
        // The city goes through TextLength rather than being written to the text directly.
        companyCityT.GetComponent<TextLength>().Init(mauthorcompany.city_name);
        companyObj.SetActive(true);
        personalObj.SetActive(false);
        mesPT.gameObject.SetActive(false);
        mesCT.gameObject.SetActive(true);
        LoadImg(mauthorcompany.banner_img, img, mauthorcompany.logo, headI);
    }

    void LoadImg(string urla, RawImage rawImga, string urlb, RawImage rawImgb)
    {
        //img
        rawImga.texture = null;
        SingletonMonoBehaviour<NetMgr>.Instance.LoadImage(Util.Directory_Cache, "kanjia_Ah", urla, (Texture2D sp) =>
        {
            if (sp != null)
            {
                rawImga.texture = sp;
                SetSize(rawImga, new Vector2(sp.width, sp.height));
            }
        });
        //headI
        rawImgb.texture = null;
        SingletonMonoBehaviour<NetMgr>.Instance.LoadImage(Util.Directory_Cache, "kanjia_Ah", urlb, (Texture2D sp) =>
        {
            if (sp != null)
            {
                rawImgb.texture = sp;
                SetSize(rawImgb, new Vector2(sp.width, sp.height));
            }
        });
    }

    /// <summary>
    /// Scales the given size so it covers the parent rect while keeping its aspect ratio. The side
    /// that is relatively wider overflows. For example, a 200x100 texture in a 400x400 parent has
    /// ratios 0.5 and 0.25, so it scales by 400/100 to 800x400.
    /// </summary>
    void SetSize(RawImage rawImg, Vector2 _size)
    {
        //计算原始size
        var p_size = rawImg.transform.parent.GetComponent<RectTransform>().rect.size;
        //作比得到最大值
        Vector2 _parentSize = _size.x / p_size.x > _size.y / p_size.y ? _size * p_size.y / _size.y : _size * p_size.x / _size.x;
        //宽高进行比
        rawImg.GetComponent<RectTransform>().sizeDelta = _parentSize;
    }
}
