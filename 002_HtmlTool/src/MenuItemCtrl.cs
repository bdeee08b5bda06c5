/*
 * Rebuilds a menu list by destroying the active children under parent and cloning the template obj
 * once per category. Each clone is activated and bound to its category and the shared click
 * callback through Item_Cat.Init.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 子项生成控制器
/// </summary>
public class MenuItemCtrl : MonoBehaviour
{
    /// <summary>子项 </summary>
    public GameObject obj;

    /// <summary>父物体 </summary>
    public Transform parent;


    void Start()
    {
    }

    /// <summary>
    /// 初始化
    /// </summary>
    /// <param name="cats"></param>
    public void Init(List<ralviliocat> cats, Action<ralviliocat> _action)
    {
        //删掉所有过往在其中的活跃子物体
        for (int i = 0; i < parent.childCount; i++)
        {
            // Inactive children are kept, so a template placed under parent survives the rebuild.
            if (parent.GetChild(i).gameObject.activeInHierarchy)
            {
                // Destroy takes effect later in the frame, so childCount and the indices do not
                // shift during this loop.
                Destroy(parent.GetChild(i).gameObject);
            }
        }
        //生成必要数量的子物体
        for (int i = 0; i < cats.Count; i++)
        {
            GameObject go = Instantiate(obj, parent);
            // Clones are activated explicitly, since the template may be inactive.
            go.SetActive(true);
            go.GetComponent<Item_Cat>().Init(cats[i], _action);
        }
    }
}
