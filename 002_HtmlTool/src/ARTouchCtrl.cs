/*
 * Turns a held touch on a UI image into Y rotation of ARMgr's current goods object. Entering the
 * image tints it with pressColor, and if the pointer is still over it after checkTime seconds, the
 * image becomes selected. Selection starts CheckMoveIE, which maps horizontal finger travel each
 * frame to a rotation relative to the object's angle at selection and sends it to ARMgr.SetRot.
 * Releasing the pointer deselects and restores the original colour, and so does lifting every
 * touch when the pointer entered without a press. While ARMgr.isPuting is set, the next down or
 * enter only clears that flag.
 */
using System.Collections;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class ARTouchCtrl : UnityEngine.MonoBehaviour, IPointerEnterHandler, IEventSystemHandler, IPointerDownHandler, IPointerExitHandler, IPointerUpHandler
{
    public UnityEngine.UI.Image image;
    /// <summary>
    /// selected color
    /// </summary>
    public UnityEngine.Color pressColor;
    /// <summary>
    /// Seconds the pointer must stay over the image before it counts as selected.
    /// </summary>
    public float checkTime = 0.34f;
    /// <summary>
    /// Dead zone in screen pixels: horizontal travel up to this distance from the start point does
    /// not rotate.
    /// </summary>
    public float rotateClampDistance = 60f;
    private UnityEngine.Color oldColor;
    /// <summary>
    /// false : move ,true : rorateY
    /// </summary>
    [UnityEngine.HideInInspector]
    public bool moveRotOrRot;
    [UnityEngine.HideInInspector]
    public bool isSureSelect;
    private bool pointDownUp;
    private bool pointEnterExit;
    /// <summary>
    /// The object's Euler angles when selection began; rotations are applied relative to these
    /// rather than added up frame by frame.
    /// </summary>
    private UnityEngine.Vector3 oldObjRot;

    public void OnPointerDown(PointerEventData eventData)
    {
        if (X_SingletonMonoBehaviour<ARMgr>.Instance.isPuting)
        {
            X_SingletonMonoBehaviour<ARMgr>.Instance.isPuting = false;
        }
        else
        {
            this.pointDownUp = true;
        }
    }

    public void OnPointerEnter(PointerEventData eventData)
    {
        if (X_SingletonMonoBehaviour<ARMgr>.Instance.isPuting)
        {
            X_SingletonMonoBehaviour<ARMgr>.Instance.isPuting = false;
        }
        else
        {
            this.pointEnterExit = true;
            this.image.color = this.pressColor;
            // Records whether the pointer was already pressed on entry; when it was not,
            // CheckPressOutIE deselects once no touches remain.
            if (this.pointDownUp)
            {
                this.moveRotOrRot = false;
            }
            else
            {
                this.moveRotOrRot = true;
                base.StartCoroutine(this.CheckPressOutIE(UnityEngine.Time.time));
            }
            base.StartCoroutine(this.CheckSelectIE(UnityEngine.Time.time));
        }
    }

    public void OnPointerExit(PointerEventData eventData)
    {
        this.pointEnterExit = false;
    }

    public void OnPointerUp(PointerEventData eventData)
    {
        this.pointDownUp = false;
        this.DoNoSelect();
    }

    private void Start()
    {
        this.oldColor = this.image.color;
    }

    /// <summary>
    /// Clearing isSureSelect also ends the CheckMoveIE loop on its next frame.
    /// </summary>
    private void DoNoSelect()
    {
        this.DoSelect(false);
        this.image.color = this.oldColor;
    }

    private void DoSelect(bool isSelect)
    {
        this.isSureSelect = isSelect;
        if (this.isSureSelect)
        {
            base.StartCoroutine(this.CheckMoveIE(UnityEngine.Time.time));
        }
    }

    private void DoMove()
    {
    }

    private void DoRotateX(float y)
    {
        // Each pixel of travel beyond the dead zone adds 0.4 degrees of yaw to the starting angle.
        UnityEngine.Vector3 obj3 = new UnityEngine.Vector3(this.oldObjRot.x, this.oldObjRot.y + (y * 0.4f), this.oldObjRot.z);
        X_SingletonMonoBehaviour<ARMgr>.Instance.SetRot(obj3);
    }

    private IEnumerator CheckSelectIE(float _time)
    {
        yield return new UnityEngine.WaitForSeconds(this.checkTime);
        // Selects only if OnPointerExit has not cleared the flag during the wait.
        if (this.pointEnterExit)
        {
            this.DoSelect(true);
        }
        base.StopCoroutine(this.CheckSelectIE(_time));
    }

    private IEnumerator CheckPressOutIE(float _time)
    {
        while (UnityEngine.Input.touchCount > 0)
        {
            yield return null;
        }
        this.DoNoSelect();
        base.StopCoroutine(this.CheckSelectIE(_time));
    }

    private IEnumerator CheckMoveIE(float _time)
    {
        bool isFirst = true;
        UnityEngine.Vector3 startPos = UnityEngine.Vector3.zero;
        UnityEngine.Vector3 curPos = UnityEngine.Vector3.zero;
        float offset = 0f;
        if (X_SingletonMonoBehaviour<ARMgr>.Instance.currGoodsObj != null)
        {
            this.oldObjRot = X_SingletonMonoBehaviour<ARMgr>.Instance.currGoodsObj.transform.localRotation.eulerAngles;
        }
        else
        {
            this.oldObjRot = UnityEngine.Vector3.zero;
        }
        while (this.isSureSelect)
        {
            yield return null;
            // curPos updates only while a touch is present; with no touch it keeps its last value.
            if (UnityEngine.Input.touchCount > 0)
            {
                curPos = UnityEngine.Input.mousePosition;
            }
            if (isFirst)
            {
                startPos = curPos;
                isFirst = false;
            }
            // Example with rotateClampDistance 60: a drag of 100 px right gives an offset of 40
            // and 16 degrees of yaw, and -100 gives -40. Inside the dead zone the offset keeps its
            // previous value.
            float distance = curPos.x - startPos.x;
            if (UnityEngine.Mathf.Abs(distance) > this.rotateClampDistance)
            {
                offset = distance > 0f ? distance - this.rotateClampDistance : distance + this.rotateClampDistance;
            }
            this.DoRotateX(offset);
            this.DoMove();
        }
        base.StopCoroutine(this.CheckMoveIE(_time));
    }

    private IEnumerator CheckSelectObjIE(float _time)
    {
        int selectId = -1;
        while (this.isSureSelect)
        {
            // Polls the ray each frame and calls SelectObj only when the returned id changes; the
            // long id is narrowed to int for both the stored id and the call.
            long id = SingletonMonoBehaviour<AR_Ray>.Instance.Ray_Goods();
            if (selectId != id)
            {
                selectId = (int)id;
                X_SingletonMonoBehaviour<ARMgr>.Instance.SelectObj(selectId);
            }
            yield return null;
        }
        base.StopCoroutine(this.CheckMoveIE(_time));
    }
}
