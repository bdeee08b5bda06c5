// 替身：SuperScrollView 插件的 LoopListViewItem2 与 ItemCornerEnum（非插件源码，按本应用的调用写成）
using UnityEngine;

namespace SuperScrollView
{
    public enum ItemCornerEnum
    {
        /// <summary>
        /// Only LeftBottom exists in this stub; the plugin's enum also lists LeftTop, RightTop and
        /// RightBottom.
        /// </summary>
        LeftBottom,
    }

    /// <summary>
    /// 列表里的一项：由 LoopListView2.NewListViewItem 从同名模板取出或复制。
    /// </summary>
    public class LoopListViewItem2 : MonoBehaviour
    {
        // 本项之后与下一项的间距
        public float Padding;

        RectTransform cachedRectTransform;

        internal string ItemPrefabName;

        public int ItemIndex { get; internal set; } = -1;

        public RectTransform CachedRectTransform
        {
            get
            {
                if (cachedRectTransform == null)
                {
                    cachedRectTransform = GetComponent<RectTransform>();
                }
                return cachedRectTransform;
            }
        }
    }
}
