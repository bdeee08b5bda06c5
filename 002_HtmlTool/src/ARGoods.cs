/*
 * A goods object placed in the AR scene that turns pointer clicks and drags into selection, moving
 * and turning, and reports them to the ARMgr singleton. Init stores the id and data, marks the
 * object selected, then asks the manager to select it. The manager's glow flag decides whether
 * selection adds a Highlighter outline or only sets isSelect. Dragging reads the manager's arState
 * once at drag start: move places the object with the manager's SetPos, rotate turns it about Y.
 * Every input handler does nothing while glow is off or a touch-scale gesture is running.
 */
using UnityEngine;
using HighlightingSystem;
using UnityEngine.EventSystems;


public class ARGoods : MonoBehaviour,
IPointerClickHandler, IDragHandler, IBeginDragHandler, IEndDragHandler
{
    public long id = -1;
    public bool isSelect;
    public model_goods data;
    private BoxCollider theCollider;
    /// <summary>
    /// Copied from the manager in OnBeginDrag, so a mode change during a drag takes effect only on
    /// the next drag.
    /// </summary>
    private ARState arState = ARState.move;
    private bool isShowGlow
    {
        get
        {
            return X_SingletonMonoBehaviour<ARMgr>.Instance.isShowGlow;
        }
    }
    private void Awake()
    {
        theCollider = this.gameObject.GetComponent<BoxCollider>();
    }

    public void Init(long _id, model_goods model_Goods)
    {
        id = _id;
        data = model_Goods;
        SetSelectShow(true);
        X_SingletonMonoBehaviour<ARMgr>.Instance.SelectObj(id);
    }
    public void SetSelectShow(bool b)
    {
        // Nothing changes without a BoxCollider or in single-AR mode; with glow off only the flag
        // is set and no outline is drawn.
        if (theCollider != null && !X_SingletonMonoBehaviour<ARMgr>.Instance.isSingleAr)
        {
            if (isShowGlow)
            {
                SetGizmo(b);
            }
            else
            {
                isSelect = b;
            }
        }
    }

    public void SetSelectGlowShow(bool b)
    {
        if (isSelect && theCollider != null && !X_SingletonMonoBehaviour<ARMgr>.Instance.isSingleAr)
        {
            // Acts only on an object that is already selected, and passes true so the outline
            // toggles while isSelect stays as it is.
            SetGizmo(b, true);
        }
    }

    void SetGizmo(bool b, bool isChangeState = false)
    {
        if (b)
        {
            if (this.gameObject.GetComponent<Highlighter>())
            {
                this.gameObject.GetComponent<Highlighter>().enabled = true;
                // Re-enabling an existing Highlighter returns here, so isSelect is not updated on
                // this path even when isChangeState is false.
                return;
            }
            else
            {
                this.gameObject.AddComponent<Highlighter>().overlay = true;
                this.gameObject.GetComponent<Highlighter>().constant = true;
            }
        }
        else
        {
            if (this.gameObject.GetComponent<Highlighter>())
            {
                // The component is destroyed rather than disabled, so the next select adds a fresh
                // one with overlay and constant set.
                Destroy(this.gameObject.GetComponent<Highlighter>());
            }
        }

        if (isChangeState == false)
        {
            isSelect = b;
        }
    }

    #region Draging

    public void OnBeginDrag(PointerEventData eventData)
    {
        if (isShowGlow == false || X_SingletonMonoBehaviour<ARMgr>.Instance.isTouchScale == true)
        {
            return;
        }
        arState = X_SingletonMonoBehaviour<ARMgr>.Instance.arState;
        X_SingletonMonoBehaviour<ARMgr>.Instance.SelectObj(id);
    }

    public void OnDrag(PointerEventData eventData)
    {
        if (isShowGlow == false || X_SingletonMonoBehaviour<ARMgr>.Instance.isTouchScale == true)
        {
            return;
        }

        if (arState == ARState.move)
        {
            var trans = X_SingletonMonoBehaviour<ARMgr>.Instance.SetPos(eventData.position);
            // A null result leaves the object where it was.
            if (trans != null)
            {
                this.transform.localPosition = trans.pos;
            }
            return;
        }
        else if (arState == ARState.rotate)
        {
            // Each pixel of horizontal drag turns the object -0.5 degrees about Y; a drag of 20
            // pixels to the right turns it by -10 degrees.
            this.transform.localEulerAngles += new Vector3(0, -eventData.delta.x * 0.5f, 0);
        }
    }

    public void OnEndDrag(PointerEventData eventData)
    {
    }

    public void OnPointerClick(PointerEventData eventData)
    {
        if (isShowGlow == false || X_SingletonMonoBehaviour<ARMgr>.Instance.isTouchScale == true)
        {
            return;
        }
        X_SingletonMonoBehaviour<ARMgr>.Instance.SelectObj(id);
    }
    #endregion
}
