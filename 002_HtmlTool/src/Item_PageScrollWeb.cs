/*
 * One page of a paged image carousel: it shows the image at a given url and, on click, hands the
 * page's link to the callback given in Init. Init always refreshes the link and callback and marks
 * an attached pagination Page as shown. It restarts the image load only when the image url
 * changed, and clears the texture when the new url fails IsValid. Loads run through the shared
 * TaskMgr.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Xml.Serialization;
using System;

public class Item_PageScrollWeb : MonoBehaviour
{
    public RawImage rawImage;

    string imgurl;
    ImageLoad imageLoad = new ImageLoad();
    string url;
    Action<string> actUrl;

    void OnEnable()
    {
        GetComponent<Button>().onClick.AddListener(() => {
            if (actUrl != null)
            {
                actUrl(url);
            }
        });
    }

    void OnDisable()
    {
        GetComponent<Button>().onClick.RemoveAllListeners();
    }

    public void Init(string _imgurl, Action<string> _actUrl = null,string _url =null)
    {
        if (GetComponent<UI.Pagination.Page>())
        {
            GetComponent<UI.Pagination.Page>().ShowOnPagination = true;
        }
        url = _url;
        actUrl = _actUrl;
        // The link and callback are updated before this check, so rebinding the same image still
        // changes what a click reports.
        if (imgurl == _imgurl)
        {
            return;
        }
        imgurl = _imgurl;
        if (imgurl.IsValid())
        {
            LoadImg();
        }
        else
        {
            rawImage.texture = null;
        }
    }

    public void ShowOrHide(bool b)
    {
        if (rawImage.gameObject.activeInHierarchy != b)
        {
            rawImage.gameObject.SetActive(b);
        }
    }


    void LoadImg()
    {
        var u = imgurl;
        var ie = imageLoad.LoadImageIE(Util.Directory_Cache,"kanjia_A", imgurl, (sp) =>
        {
            // A load whose captured url no longer matches imgurl is ignored. The rawImage check
            // also skips applying a texture once the component is gone.
            if (sp != null && rawImage != null && u == imgurl)
            {
                rawImage.texture = sp;
                SetSize(new Vector2(sp.width, sp.height));
            }
        });
        // Unlike the other rows this load is not stopped on re-bind; an older load that finishes
        // after a newer one is dropped by the url check above.
        X_SingletonMonoBehaviour<TaskMgr>.Instance.AddIEX(new TaskMgr.IEX(ie), 100);
    }


    void SetSize(Vector2 _size)
    {
        var rect1 = rawImage.transform.parent.GetComponent<RectTransform>().rect;
        var size1 = rect1.size;
        var size = _size;
        // Same scaling as the other rows: the axis with the smaller image-to-parent ratio is
        // matched to the parent, so the other axis may overflow.
        Vector2 size2 = (size.x / size1.x) > (size.y / size1.y) ? size * size1.y / size.y : size * size1.x / size.x;

        rawImage.GetComponent<RectTransform>().sizeDelta = size2;
    }
}
