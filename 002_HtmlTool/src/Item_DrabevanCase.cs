/*
 * A clickable list row that shows one shjartr record's title and thumbnail; a click passes the
 * record's article_id to InitDo on the parent PT_DrabeVanCase. Init stores the record, shortens
 * the title, clears the old texture and starts an image load. LoadImg stops the previous TaskX
 * before starting a new one. When the texture arrives, SetSize scales it against the parent's
 * rect.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Xml.Serialization;
using System;

public class Item_DrabevanCase : MonoBehaviour
{
    public RawImage img;
    public Text objNameT;
    ImageLoad imageLoad = new ImageLoad();
    shjartr item;
    TaskX loadImageTask;

    void Start()
    {

    }

    void OnEnable()
    {
        GetComponent<Button>().onClick.AddListener(() => {
            if (item != null)
            {
                GetComponentInParent<PT_DrabeVanCase>().InitDo(item.article_id);
            }
        });
    }

    void OnDisable()
    {
        // Clearing on disable stops repeated enable cycles from stacking duplicate click handlers.
        GetComponent<Button>().onClick.RemoveAllListeners();
    }

    public void Init(shjartr _item)
    {
        item = _item;
        // A null record is still stored, so later clicks do nothing, but the old title and image
        // stay on screen.
        if(item == null)
        {
            return;
        }

        var tName = item.title;
        // Titles longer than 16 characters keep their first 15 characters plus "...". For example,
        // a 20-character title shows as 18 characters.
        objNameT.text = tName.Length > 16 ? tName.Substring(0, 15) + "..." : tName;

        img.texture = null;
        var tUrl = item.img;
        LoadImg(tUrl, (sp) => {
            img.texture = sp;
            SetSize();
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

    void SetSize()
    {
        // Scales from the loaded texture's size, using the same fill rule as the other rows.
        var rect1 = img.transform.parent.GetComponent<RectTransform>().rect;
        var size1 = rect1.size;
        var size = new Vector2(img.texture.width, img.texture.height);
        // Example: a 400x100 texture in a 200x100 parent gives width ratio 2 and height ratio 1,
        // so it is scaled by 100/100 to 400x100. The height matches the parent and the width
        // overflows it.
        Vector2 size2 = (size.x / size1.x) > (size.y / size1.y) ? size * size1.y / size.y : size * size1.x / size.x;

        img.GetComponent<RectTransform>().sizeDelta = size2;
    }
}
