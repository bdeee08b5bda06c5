/*
 * Uses the same click-window scheme as a base class: Invoke schedules the check by method name
 * after dbClickTimeLmt, then the count calls the overridable DoubleClick or SingleClick hook, both
 * empty here.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class DoubleClickMonoBehaviour : MonoBehaviour, IDoubleClick, IPointerClickHandler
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
        // The string must match the method name below; renaming one without the other stops the
        // check from running.
        Invoke("checkMouseDoubleClick", dbClickTimeLmt);
    }

    void checkMouseDoubleClick()
    {
        if (mouseClicks > 1)
        {
            DoubleClick();
        }
        else
        {
            SingleClick();
        }

        mouseClicksStarted = false;
        mouseClicks = 0;
    }

    public virtual void DoubleClick()
    {

    }

    public virtual void SingleClick()
    {

    }
}
