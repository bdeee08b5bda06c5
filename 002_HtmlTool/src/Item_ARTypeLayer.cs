using System;
using System.Security.Policy;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// AR类型项控制基类
/// </summary>
public class Item_ARTypeLayer : MonoBehaviour
{
    /// <summary> 文字背景</summary>
    public RectTransform img;
    /// <summary>
    /// 使用一个存储用于存储加载的方法
    /// </summary>
    public Action<int> action;
    /// <summary>
    /// 自身的id
    /// </summary>
    [HideInInspector]
    public int id = -2;
    /// <summary>
    /// 负责传入 id 宽度 与回调
    /// </summary>
    /// <param name="_id"></param>
    /// <param name="width"></param>
    /// <param name="_action"></param>
    public void Init(int _id, float width, Action<int> _action)
    {
        id = _id;
        if (img != null)
        {
            // Only the width changes. The height is taken from the current rect.
            img.sizeDelta = new Vector2(width, img.rect.height);
        }
        // With a null action, clicks do nothing. id stays -2 until Init is called.
        action = _action;
    }
    /// <summary>
    /// 按钮绑定解除绑定
    /// </summary>
    private void OnEnable()
    {
        // Bound on enable and unbound on disable, so each enable cycle holds exactly one SetOn
        // listener.
        GetComponent<Button>().onClick.AddListener(SetOn);
    }
    /// <summary>
    /// 按钮绑定解除绑定
    /// </summary>
    private void OnDisable()
    {
        GetComponent<Button>().onClick.RemoveListener(SetOn);
    }
    /// <summary>
    /// 调用方法
    /// </summary>
    private void SetOn()
    {
        action?.Invoke(id);
    }

}
