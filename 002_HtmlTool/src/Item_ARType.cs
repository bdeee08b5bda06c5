using System.Security.Policy;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// AR类型项状态控制
/// </summary>
public class Item_ARType : MonoBehaviour
{
    /// <summary> 文字</summary>
    public Text label;
    /// <summary>
    /// 负责传入id 与传入名称
    /// </summary>
    /// <param name="_id"></param>
    /// <param name="cont"></param>
    public void Init(int _id, string cont = "")
    {
        id = _id;
        // The label text is only replaced when cont passes IsValid. Otherwise Init changes just
        // the id.
        if (label != null && cont.IsValid())
        {
            label.text = cont;
        }
    }
    /// <summary>
    /// 绑定这个按钮的点击 与 脚本父的方法
    /// </summary>
    private void OnEnable()
    {
        GetComponent<Button>().onClick.AddListener(SetOn);
    }
    /// <summary>
    /// 解绑这个按钮脚本父的方法
    /// </summary>
    private void OnDisable()
    {
        GetComponent<Button>().onClick.RemoveListener(SetOn);
    }
    /// <summary>
    /// 触发ChangeSelect 并且将自己的id传入
    /// </summary>
    private void SetOn()
    {
        // The nearest Sys_MoreOrOne_Scroll ancestor is looked up on every click, so the item must
        // sit under one. id is -2 until Init.
        GetComponentInParent<Sys_MoreOrOne_Scroll>().ChangeSelect(id);
    }
    /// <summary>
    /// 记录下自己的id
    /// </summary>
    [HideInInspector]
    public int id = -2;
}
