// 替身：SuperScrollView 插件的 LoopListView2（非插件源码，按本应用的调用写成）
// 视图形式：本物体带 ScrollRect（content 顶部锚定、pivot.y = 1，viewport 可空）；content 下的子物体若带
// LoopListViewItem2 即为模板，物体名就是模板名（如 "Item0"、"ItemUd"），InitListView 时收起不显示。
// 只做从上到下的竖直列表：按各项高度 + Padding 累加排版，只创建落在视口内的项，移出视口的项回收复用。
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace SuperScrollView
{
    public class LoopListView2 : MonoBehaviour, IBeginDragHandler, IDragHandler, IEndDragHandler
    {
        public Action mOnBeginDragAction;
        public Action mOnDragingAction;
        public Action mOnEndDragAction;

        RectTransform container;
        RectTransform viewPort;
        Func<LoopListView2, int, LoopListViewItem2> onGetItemByIndex;
        readonly Dictionary<string, LoopListViewItem2> templates = new Dictionary<string, LoopListViewItem2>();
        readonly Dictionary<string, Stack<LoopListViewItem2>> pools = new Dictionary<string, Stack<LoopListViewItem2>>();
        readonly SortedDictionary<int, LoopListViewItem2> shown = new SortedDictionary<int, LoopListViewItem2>();
        // 每项占的高度（项高 + Padding）；未创建过的项用模板的默认值
        readonly List<float> extents = new List<float>();
        float defaultExtent = 100f;
        int itemCount;
        int requestingIndex = -1;
        bool inLayout;
        bool dirty;
        float lastScroll = float.NaN;
        float lastView = float.NaN;

        public int ShownItemCount => shown.Count;

        public float ViewPortSize
        {
            get
            {
                float h = viewPort != null ? viewPort.rect.height : 0f;
                return h > 0f ? h : Screen.height;
            }
        }

        float ScrollPos => container.anchoredPosition.y;

        public void InitListView(int itemTotalCount, Func<LoopListView2, int, LoopListViewItem2> onGetItemByIndex)
        {
            var scrollRect = GetComponent<ScrollRect>();
            container = scrollRect.content;
            viewPort = scrollRect.viewport != null ? scrollRect.viewport : GetComponent<RectTransform>();
            this.onGetItemByIndex = onGetItemByIndex;
            foreach (var index in shown.Keys.ToList())
            {
                Recycle(index);
            }
            for (int i = 0; i < container.childCount; i++)
            {
                var t = container.GetChild(i).GetComponent<LoopListViewItem2>();
                if (t == null || templates.ContainsKey(t.gameObject.name) || shown.ContainsValue(t))
                {
                    continue;
                }
                if (templates.Count == 0)
                {
                    defaultExtent = Mathf.Max(1f, t.CachedRectTransform.rect.height + t.Padding);
                }
                templates[t.gameObject.name] = t;
                t.gameObject.SetActive(false);
            }
            SetListItemCount(itemTotalCount, true);
        }

        /// <summary>
        /// 取一个模板名为 itemPrefabName 的项（先用回收的），激活后交给取项回调去填内容。
        /// </summary>
        public LoopListViewItem2 NewListViewItem(string itemPrefabName)
        {
            LoopListViewItem2 item = null;
            if (pools.TryGetValue(itemPrefabName, out var pool))
            {
                while (pool.Count > 0 && item == null)
                {
                    item = pool.Pop();
                }
            }
            if (item == null)
            {
                if (!templates.TryGetValue(itemPrefabName, out var template))
                {
                    Debug.LogError("LoopListView2: no item template named " + itemPrefabName);
                    return null;
                }
                item = Instantiate(template.gameObject, container).GetComponent<LoopListViewItem2>();
                item.gameObject.name = itemPrefabName;
                item.ItemPrefabName = itemPrefabName;
                var rt = item.CachedRectTransform;
                rt.anchorMin = new Vector2(rt.anchorMin.x, 1f);
                rt.anchorMax = new Vector2(rt.anchorMax.x, 1f);
                rt.pivot = new Vector2(rt.pivot.x, 1f);
            }
            item.ItemIndex = requestingIndex;
            item.gameObject.SetActive(true);
            return item;
        }

        public void SetListItemCount(int itemCount, bool resetPos = true)
        {
            this.itemCount = Mathf.Max(0, itemCount);
            while (extents.Count > this.itemCount)
            {
                extents.RemoveAt(extents.Count - 1);
            }
            while (extents.Count < this.itemCount)
            {
                extents.Add(-1f);
            }
            foreach (var index in shown.Keys.Where(k => k >= this.itemCount).ToList())
            {
                Recycle(index);
            }
            if (resetPos)
            {
                SetScroll(0f);
            }
            Relayout();
        }

        public void RefreshAllShownItem()
        {
            foreach (var index in shown.Keys.ToList())
            {
                Recycle(index);
            }
            Relayout();
        }

        public void RefreshAllShownItemWithFirstIndex(int itemIndex)
        {
            SetScroll(TopOf(Mathf.Clamp(itemIndex, 0, itemCount)));
            RefreshAllShownItem();
        }

        public LoopListViewItem2 GetShownItemByItemIndex(int itemIndex)
        {
            return shown.TryGetValue(itemIndex, out var item) ? item : null;
        }

        /// <summary>
        /// 项的高度变了：重读高度并重新排版。
        /// </summary>
        public void OnItemSizeChanged(int itemIndex)
        {
            if (!shown.ContainsKey(itemIndex))
            {
                return;
            }
            dirty = true;
            Relayout();
        }

        /// <summary>
        /// 项的角在视口里的位置：原点是视口左上角，向上为正（所以视口里的 y 为负）。
        /// </summary>
        public Vector3 GetItemCornerPosInViewPort(LoopListViewItem2 item, ItemCornerEnum corner)
        {
            // The corner argument is ignored here: x is always 0 and y is the item's bottom edge.
            // The library returns the requested corner converted into viewport space.
            float bottom = TopOf(item.ItemIndex) + item.CachedRectTransform.rect.height;
            return new Vector3(0f, ScrollPos - bottom, 0f);
        }

        public void OnBeginDrag(PointerEventData eventData)
        {
            mOnBeginDragAction?.Invoke();
        }

        public void OnDrag(PointerEventData eventData)
        {
            Relayout();
            mOnDragingAction?.Invoke();
        }

        public void OnEndDrag(PointerEventData eventData)
        {
            mOnEndDragAction?.Invoke();
        }

        void LateUpdate()
        {
            if (container == null)
            {
                return;
            }
            if (dirty || ScrollPos != lastScroll || ViewPortSize != lastView)
            {
                Relayout();
            }
        }

        void SetScroll(float y)
        {
            var p = container.anchoredPosition;
            p.y = y;
            container.anchoredPosition = p;
        }

        float ExtentOf(int index)
        {
            return extents[index] >= 0f ? extents[index] : defaultExtent;
        }

        float TopOf(int index)
        {
            float top = 0f;
            for (int i = 0; i < index && i < itemCount; i++)
            {
                top += ExtentOf(i);
            }
            return top;
        }

        void Recycle(int index)
        {
            var item = shown[index];
            shown.Remove(index);
            if (item == null)
            {
                return;
            }
            item.gameObject.SetActive(false);
            if (!pools.TryGetValue(item.ItemPrefabName ?? item.gameObject.name, out var pool))
            {
                pool = new Stack<LoopListViewItem2>();
                pools[item.ItemPrefabName ?? item.gameObject.name] = pool;
            }
            pool.Push(item);
        }

        // 求视口内应显示的项：回收移出的，向回调要新进的，高度变了就再排一遍
        void Relayout()
        {
            if (container == null || onGetItemByIndex == null)
            {
                return;
            }
            if (inLayout)
            {
                dirty = true;
                return;
            }
            inLayout = true;
            try
            {
                for (int pass = 0; pass < 10; pass++)
                {
                    dirty = false;
                    float scroll = Mathf.Max(0f, ScrollPos);
                    float view = ViewPortSize;
                    var want = new List<int>();
                    float pos = 0f;
                    for (int i = 0; i < itemCount && pos <= scroll + view; i++)
                    {
                        pos += ExtentOf(i);
                        if (pos >= scroll)
                        {
                            want.Add(i);
                        }
                    }
                    foreach (var index in shown.Keys.Where(k => !want.Contains(k)).ToList())
                    {
                        Recycle(index);
                    }
                    foreach (int i in want)
                    {
                        if (shown.ContainsKey(i))
                        {
                            continue;
                        }
                        requestingIndex = i;
                        LoopListViewItem2 item;
                        try
                        {
                            item = onGetItemByIndex(this, i);
                        }
                        finally
                        {
                            requestingIndex = -1;
                        }
                        if (item != null)
                        {
                            item.ItemIndex = i;
                            shown[i] = item;
                            dirty = true;
                        }
                    }
                    foreach (var pair in shown)
                    {
                        float e = pair.Value.CachedRectTransform.rect.height + pair.Value.Padding;
                        if (extents[pair.Key] != e)
                        {
                            extents[pair.Key] = e;
                            dirty = true;
                        }
                    }
                    if (!dirty)
                    {
                        break;
                    }
                }
                Place();
            }
            finally
            {
                inLayout = false;
                dirty = false;
                lastScroll = ScrollPos;
                lastView = ViewPortSize;
            }
        }

        void Place()
        {
            float top = 0f;
            for (int i = 0; i < itemCount; i++)
            {
                if (shown.TryGetValue(i, out var item))
                {
                    var rt = item.CachedRectTransform;
                    rt.anchoredPosition = new Vector2(rt.anchoredPosition.x, -top);
                }
                top += ExtentOf(i);
            }
            container.SetSizeWithCurrentAnchors(RectTransform.Axis.Vertical, top);
        }
    }
}
