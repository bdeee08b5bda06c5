// 替身：EnhancedUI 插件的 EnhancedScroller、EnhancedScrollerCellView、IEnhancedScrollerDelegate（非插件源码，按本应用的调用写成）
// 视图形式：本物体带 ScrollRect（content 顶部锚定、pivot.y = 1）。只做竖直列表：向 Delegate 要格数与各格高度，
// 按高度累加排版，只为视口内的格向 Delegate 要格子，移出视口的格子回收，GetCellView 先用回收的。
// 格子预制体（如 cellViewPrefab）若放在视图里，应是不激活的物体，复制出的格子才激活。
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

namespace EnhancedUI.EnhancedScroller
{
    public interface IEnhancedScrollerDelegate
    {
        int GetNumberOfCells(EnhancedScroller scroller);
        float GetCellViewSize(EnhancedScroller scroller, int dataIndex);
        EnhancedScrollerCellView GetCellView(EnhancedScroller scroller, int dataIndex, int cellIndex);
    }

    public class EnhancedScrollerCellView : MonoBehaviour
    {
        // 复制出它的预制体，回收时按它归池
        internal EnhancedScrollerCellView prefab;
    }

    public class EnhancedScroller : MonoBehaviour
    {
        public IEnhancedScrollerDelegate Delegate { get; set; }

        RectTransform container;
        RectTransform viewPort;
        readonly List<float> tops = new List<float>();
        readonly List<float> sizes = new List<float>();
        readonly Dictionary<int, EnhancedScrollerCellView> active = new Dictionary<int, EnhancedScrollerCellView>();
        readonly Dictionary<EnhancedScrollerCellView, Stack<EnhancedScrollerCellView>> pools = new Dictionary<EnhancedScrollerCellView, Stack<EnhancedScrollerCellView>>();
        float lastScroll = float.NaN;

        float ScrollPos => container.anchoredPosition.y;

        float ViewSize
        {
            get
            {
                float h = viewPort != null ? viewPort.rect.height : 0f;
                return h > 0f ? h : Screen.height;
            }
        }

        /// <summary>
        /// 回收所有格子，重新向 Delegate 要格数、高度和视口内的格子。
        /// </summary>
        public void ReloadData()
        {
            if (container == null)
            {
                var scrollRect = GetComponent<ScrollRect>();
                container = scrollRect.content;
                viewPort = scrollRect.viewport != null ? scrollRect.viewport : GetComponent<RectTransform>();
            }
            foreach (int index in active.Keys.ToList())
            {
                Recycle(index);
            }
            tops.Clear();
            sizes.Clear();
            float top = 0f;
            int count = Delegate != null ? Delegate.GetNumberOfCells(this) : 0;
            for (int i = 0; i < count; i++)
            {
                float size = Delegate.GetCellViewSize(this, i);
                tops.Add(top);
                sizes.Add(size);
                top += size;
            }
            container.SetSizeWithCurrentAnchors(RectTransform.Axis.Vertical, top);
            // The scroll position is kept here and only clamped to the new content height. The
            // library's ReloadData instead moves to the start unless it is given another scroll
            // position factor.
            if (ScrollPos > Mathf.Max(0f, top - ViewSize))
            {
                container.anchoredPosition = new Vector2(container.anchoredPosition.x, Mathf.Max(0f, top - ViewSize));
            }
            Refresh();
        }

        /// <summary>
        /// 取一个由 cellPrefab 复制的格子：先用回收的，没有再复制。
        /// </summary>
        public EnhancedScrollerCellView GetCellView(EnhancedScrollerCellView cellPrefab)
        {
            EnhancedScrollerCellView cell = null;
            if (pools.TryGetValue(cellPrefab, out var pool))
            {
                while (pool.Count > 0 && cell == null)
                {
                    cell = pool.Pop();
                }
            }
            if (cell == null)
            {
                cell = Instantiate(cellPrefab.gameObject, container).GetComponent<EnhancedScrollerCellView>();
                cell.prefab = cellPrefab;
                var rt = cell.GetComponent<RectTransform>();
                rt.anchorMin = new Vector2(rt.anchorMin.x, 1f);
                rt.anchorMax = new Vector2(rt.anchorMax.x, 1f);
                rt.pivot = new Vector2(rt.pivot.x, 1f);
            }
            cell.gameObject.SetActive(true);
            return cell;
        }

        void LateUpdate()
        {
            if (container != null && ScrollPos != lastScroll)
            {
                Refresh();
            }
        }

        void Recycle(int index)
        {
            var cell = active[index];
            active.Remove(index);
            if (cell == null)
            {
                return;
            }
            cell.gameObject.SetActive(false);
            if (cell.prefab != null)
            {
                if (!pools.TryGetValue(cell.prefab, out var pool))
                {
                    pool = new Stack<EnhancedScrollerCellView>();
                    pools[cell.prefab] = pool;
                }
                pool.Push(cell);
            }
        }

        // 视口内的格子补齐，视口外的回收
        void Refresh()
        {
            float scroll = Mathf.Max(0f, ScrollPos);
            float view = ViewSize;
            lastScroll = ScrollPos;
            foreach (int index in active.Keys.ToList())
            {
                if (tops[index] + sizes[index] < scroll || tops[index] > scroll + view)
                {
                    Recycle(index);
                }
            }
            for (int i = 0; i < tops.Count && tops[i] <= scroll + view; i++)
            {
                if (tops[i] + sizes[i] < scroll || active.ContainsKey(i) || Delegate == null)
                {
                    continue;
                }
                // dataIndex and cellIndex are always equal here. The library passes a separate
                // cellIndex when its looping option is on, and this stub has no looping.
                var cell = Delegate.GetCellView(this, i, i);
                if (cell == null)
                {
                    continue;
                }
                active[i] = cell;
                var rt = cell.GetComponent<RectTransform>();
                rt.anchoredPosition = new Vector2(rt.anchoredPosition.x, -tops[i]);
                rt.SetSizeWithCurrentAnchors(RectTransform.Axis.Vertical, sizes[i]);
            }
        }
    }
}
