/*
 * A news list row bound to one ralviliomes record: title, date, optional category label, view
 * count and thumbnail. A click forwards the record's article_id to the callback given to Init.
 * Init ignores null records and rebinds of the same article, so the callback passed in a repeat
 * call is not stored. The thumbnail load replaces the earlier one, and SetSize fits the result
 * using the texture's own width and height.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Xml.Serialization;
using System;

public class Item_NewText : MonoBehaviour
{
    public RawImage rawImg;
    public Text objIntroA;
    public Text objDate;
    public Text objLable;
    public Text objSawCount;

    Action<string> action;

    ImageLoad imageLoad = new ImageLoad();
    TaskX loadImageTask;
    ralviliomes data;
    string url = "";

	void Start ()
    {
		
	}

    void OnEnable()
    {
        GetComponent<Button>().onClick.AddListener(() =>
        {
            if (data != null)
            {
                if (action != null)
                {
                    action(data.article_id);
                }
            }
        });
    }

    void OnDisable()
    {
        GetComponent<Button>().onClick.RemoveAllListeners();
    }

    public void Init(ralviliomes _data, Action<string> _action)
    {
        if (_data == null || (data != null && data.article_id == _data.article_id))
        {
            return;
        }
        data = _data;
        action = _action;
        url = data.url;
        // Titles over 26 characters are cut to 15 plus "...", while titles of 26 or fewer show
        // whole. So a 26-character title appears longer than a cut 27-character one, which shows
        // as 18.
        objIntroA.text = data.title.Length > 26 ? data.title.Substring(0, 15) + "..." : data.title;
        objDate.text = data.add_time;
        // objLable is optional; Unity's object check skips it when it is unassigned.
        if(objLable)
        {
            objLable.text = data.cat_name;
        }

        objSawCount.GetComponent<TextLength>().Init(data.sum_see);

        LoadImg(_data.img, (sp) => {
            rawImg.texture = sp;
            SetSize(new Vector2(sp.width,sp.height));
            sp = null;
        });
    }

    void LoadImg(string _url, Action<Texture2D> action)
    {
        if (loadImageTask != null)
        {
            loadImageTask.Stop();
        }
        var ie = imageLoad.LoadImageIE(Util.Directory_Cache,"ralvilio_B", _url, (sp) =>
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

    void SetSize(Vector2 _size)
    {
        var rect1 = rawImg.transform.parent.GetComponent<RectTransform>().rect;
        var size1 = rect1.size;
        var size = _size;

        Vector2 size2 = (size.x / size1.x) > (size.y / size1.y) ? size * size1.y / size.y : size * size1.x / size.x;

        rawImg.GetComponent<RectTransform>().sizeDelta = size2;
    }
}
