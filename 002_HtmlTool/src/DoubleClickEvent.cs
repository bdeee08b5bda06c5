/*
 * Sorts clicks on this UI object into single or double: the first click starts a timed window,
 * later clicks only raise the count, and when it closes the count picks which event fires, then
 * both fields reset.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using System.Collections;
using UnityEngine.Events;

public class DoubleClickEvent : MonoBehaviour, IPointerClickHandler
{
    private int mouseClicks = 0;
    private bool mouseClicksStarted = false;
    public float dbClickTimeLmt = 0.25f;

    public virtual void OnPointerClick(PointerEventData eventData)
    {
        mouseClicks++;
        if (mouseClicksStarted)
            return;
        mouseClicksStarted = true;
        StartCoroutine(checkMouseDoubleClick(eventData));
    }

    // 物体关闭时协程被停下，清掉未完成的窗口，否则之后的点击都被忽略
    private void OnDisable()
    {
        mouseClicksStarted = false;
        mouseClicks = 0;
    }

    IEnumerator checkMouseDoubleClick(PointerEventData eventData)
    {
        yield return new WaitForSeconds(dbClickTimeLmt);

        // Clicks at 0 s and 0.1 s with a 0.25 s limit give a count of 2, a double; three clicks
        // still fire only once.
        if (mouseClicks > 1)
        {
            if (doubleClicked != null) doubleClicked.Invoke(eventData);
        }
        else
        {
            if (singleClicked != null) singleClicked.Invoke(eventData);
        }

        mouseClicksStarted = false;
        mouseClicks = 0;
    }

    public ClickEvent doubleClicked;
    [HideInInspector]
    public ClickEvent singleClicked;
}

[System.Serializable]
public class ClickEvent : UnityEvent<PointerEventData> { }
