// 替身：PagedRect 插件（UI.Pagination）的 PagedRect（非插件源码，按本应用的调用写成）
// 各页横排：第 n 页放在 (n - 当前页) × 本物体宽度 处，当前页落在原处。横向拖过宽度的十分之一翻一页，首尾相接。
// 翻页（以及加入第一页后的那一帧）调用 PageChangedEvent(新页, 旧页)。
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace UI.Pagination
{
    public class PagedRect : MonoBehaviour, IBeginDragHandler, IDragHandler, IEndDragHandler
    {
        public class PageChangedEventType : UnityEvent<Page, Page>
        {
        }

        public PageChangedEventType PageChangedEvent = new PageChangedEventType();

        public List<Page> Pages = new List<Page>();

        int currentPage;
        bool announceFirst;
        float dragX;

        float PageWidth
        {
            get
            {
                float w = GetComponent<RectTransform>().rect.width;
                return w > 0f ? w : Screen.width;
            }
        }

        public void AddPage(Page page)
        {
            Pages.Add(page);
            page.PageNumber = Pages.Count;
            if (currentPage == 0)
            {
                currentPage = 1;
                announceFirst = true;
            }
            Place();
        }

        public void RemoveAllPages(bool destroyPageObjects)
        {
            if (destroyPageObjects)
            {
                foreach (var page in Pages)
                {
                    if (page != null)
                    {
                        Destroy(page.gameObject);
                    }
                }
            }
            Pages.Clear();
            currentPage = 0;
            announceFirst = false;
        }

        public void OnBeginDrag(PointerEventData eventData)
        {
            dragX = 0f;
        }

        public void OnDrag(PointerEventData eventData)
        {
            dragX += eventData.delta.x;
        }

        public void OnEndDrag(PointerEventData eventData)
        {
            if (Pages.Count < 2 || Mathf.Abs(dragX) < PageWidth * 0.1f)
            {
                return;
            }
            // 向左拖看下一页，向右拖看上一页
            int next = dragX < 0f ? currentPage % Pages.Count + 1 : (currentPage + Pages.Count - 2) % Pages.Count + 1;
            var previous = Pages[currentPage - 1];
            currentPage = next;
            Place();
            PageChangedEvent.Invoke(Pages[currentPage - 1], previous);
        }

        void Update()
        {
            if (announceFirst && Pages.Count > 0)
            {
                announceFirst = false;
                PageChangedEvent.Invoke(Pages[currentPage - 1], null);
            }
        }

        void Place()
        {
            float w = PageWidth;
            foreach (var page in Pages)
            {
                var rt = page.GetComponent<RectTransform>();
                rt.anchoredPosition = new Vector2((page.PageNumber - currentPage) * w, rt.anchoredPosition.y);
            }
        }
    }
}
