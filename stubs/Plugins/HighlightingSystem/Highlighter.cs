// 替身：HighlightingSystem 插件的 Highlighter（非插件源码，按本应用的调用写成）
// 没有渲染：只记下描边的设置，enabled 表示是否在高亮。
using UnityEngine;

namespace HighlightingSystem
{
    public class Highlighter : MonoBehaviour
    {
        // 描边画在其他物体之上
        public bool overlay;

        // 常亮而不闪烁
        public bool constant;
    }
}
