// 替身：PagedRect 插件（UI.Pagination）的 Page（非插件源码，按本应用的调用写成）
using UnityEngine;

namespace UI.Pagination
{
    public class Page : MonoBehaviour
    {
        // 是否在分页标记里列出本页
        public bool ShowOnPagination = true;

        /// <summary>
        /// 从 1 起的页码，由 PagedRect.AddPage 设定。
        /// </summary>
        public int PageNumber { get; internal set; }
    }
}
