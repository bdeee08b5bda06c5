using UnityEngine;

/// <summary>
/// 模型光效
/// </summary>
public class ModelLight : SingletonMonoBehaviour<ModelLight> {

    /// <summary>
    /// 光效列表
    /// </summary>
    public GameObject content;



    /// <summary>
    /// 设置光圈是否可用
    /// </summary>
    /// <param name="b"></param>
    public void SetLight(bool b) {
        if (content.activeSelf != b) {
            content.SetActive(b);
        }
    }
}
