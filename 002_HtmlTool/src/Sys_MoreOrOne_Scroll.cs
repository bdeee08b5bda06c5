/*
 * Shows a scrollable row of category items built from a set of ids, leaving out the selected one,
 * and raises events carrying the chosen id and name. Init must run first to fill ids and the
 * id-to-name map. InitDo or ChangeSelect then rebuilds the items, and each does nothing unless
 * scrollRect and its content are assigned. Categories come from X_SqlMgr sorted by category_order,
 * while negative keys become special entries built directly from the map.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using static UnityEventSys;
public class Sys_MoreOrOne_Scroll : MonoBehaviour
{
    public GameObject prefab;//产品项Item预设体
    public UnityEngine.UI.ScrollRect scrollRect;//滚动视图对象
    public Text mLabel;

    public E_int selectTypeId = new E_int();
    public E_string selectTypeString = new E_string();

    /// <summary>
    /// Negative values act as special keys: negative map entries become items without a category
    /// lookup, and the allId item is moved to the top.
    /// </summary>
    public int allId = -2;
    public int lastId = -3;

    [HideInInspector] public List<int> ids = new List<int>();
    public Dictionary<int, string> idsD = new Dictionary<int, string>();

    /// <summary>
    /// 创建一级导航栏
    /// </summary>
    public void Init(List<int> _ids)
    {
        ids = _ids;
        // ChangeSelect copies and indexes idsD, so this must run before InitDo or ChangeSelect.
        idsD = RectTool.RectDicCET(_ids);
    }

    public void InitDo()
    {
        ChangeSelect(allId);
    }
    /// <summary>
    /// 清除产品项列表
    /// </summary>
    public void Clear()
    {
        if (scrollRect != null && scrollRect.content != null)
        {
            scrollRect.content.DestroyChildren();
        }
    }
    /// <summary>
    /// 选择改变
    /// </summary>
    /// <param name="id"></param>
    public void ChangeSelect(int id)
    {
        if (scrollRect != null && scrollRect.content != null)
        {
            // Works on a copy so hiding the selected entry leaves idsD intact; events fire only
            // for id >= 0, and an id missing from idsD throws KeyNotFoundException, while
            // ChangeSelect(allId) just rebuilds without the all entry.
            Dictionary<int, string> son = new Dictionary<int, string>(idsD);
            son.Remove(id);
            InitPrefab(son);
            if (id >= 0)
            {
                selectTypeString.Invoke(idsD[id]);
                selectTypeId.Invoke(id);
            }
        }
    }
    /// <summary>
    /// 创建产品项Item
    /// </summary>
    public void InitPrefab(Dictionary<int, string> _dic)
    {
        if (scrollRect != null && scrollRect.content != null)
        {
            if (scrollRect.content.childCount > 0)
            {
                Clear();
            }
            // Categories are sorted ascending by category_order before any item is created, which
            // fixes their display order.
            List<model_category> sortCate = X_SingletonMonoBehaviour<X_SqlMgr>.Instance.GetCategoryByDicKey(_dic);
            sortCate.Sort((a, b) => a.category_order.CompareTo(b.category_order));


            //所有户型
            foreach (var item in _dic)
            {
                // Negative keys become items using the map's own name text; these are instantiated
                // before the category loop.
                if (item.Key < 0)
                {
                    GameObject obj = Instantiate(prefab, scrollRect.content);
                    obj.SetActive(true);
                    if(item.Key == allId)
                    {
                        obj.transform.SetAsFirstSibling();
                    }
                    Item_ARType script = obj.GetComponent<Item_ARType>();
                    script.Init(item.Key, item.Value);
                }
            }
            // One item per sorted category is appended after the special entries, using the
            // category's id and name.
            for (int i = 0; i < sortCate.Count; i++)
            {
                GameObject obj = Instantiate(prefab, scrollRect.content);
                obj.SetActive(true);
                Item_ARType script = obj.GetComponent<Item_ARType>();
                script.Init(sortCate[i].category_id, sortCate[i].category_name);
            }
        }
    }
}
