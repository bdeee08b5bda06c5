/*
 * Places a plane object in front of the camera while an AR positioning phase runs. ARPositionStart
 * turns on plane and point-cloud detection when ARMgr reports AR support, shows the companion
 * object and starts a per-frame coroutine. Each frame the coroutine takes a screen-centre hit from
 * ARHit, or the origin when ARMgr says AR is not active. It then eases the plane toward that point
 * and turns it to the camera's yaw. Both objects are created on first use, under the session's
 * trackables when AR is supported and under transP otherwise. ARPositionEnd clears the loop flag,
 * turns detection off and hides the companion.
 */
using UnityEngine.XR.ARFoundation;

/// <summary>
///  AR Plane Pos .X
/// 
///  1:Show plane Pos
///  2.light.clear plane pos . then close mesh .
/// </summary>
[UnityEngine.RequireComponent(typeof(ARPointCloudManager)), UnityEngine.DisallowMultipleComponent]
public sealed class ARPlaneMgrX : SingletonMonoBehaviour<ARPlaneMgrX>
{
    private ARSessionOrigin m_SessionOrigin;
    private ARPlaneManager aRPlaneManager;
    private ARPointCloudManager aRPointCloudManager;
    [UnityEngine.SerializeField, UnityEngine.Tooltip("If not null, instantiates this prefab for each created plane.")]
    private UnityEngine.GameObject m_PlanePrefabX;
    [UnityEngine.SerializeField, UnityEngine.Tooltip("If not null, instantiates this prefab for each created plane.")]
    private UnityEngine.GameObject m_PlanePrefabX_E;
    /// <summary>
    /// True while positioning runs; ARPositionIE loops on it and ARPositionEnd clears it to stop
    /// the loop.
    /// </summary>
    private bool isARPositon;
    private bool isLoadARPos;
    [UnityEngine.SerializeField]
    private UnityEngine.Transform transP;
    /// <summary>
    /// Read from the screen on each use, so it follows a rotation or resize.
    /// </summary>
    private UnityEngine.Vector2 centerPos { get { return new UnityEngine.Vector2(UnityEngine.Screen.width * 0.5f, UnityEngine.Screen.height * 0.5f); } }
    private System.Collections.Generic.List<UnityEngine.Vector3> points = new System.Collections.Generic.List<UnityEngine.Vector3>();
    private UnityEngine.GameObject m_PlaneObj;
    private UnityEngine.Vector3 st = UnityEngine.Vector3.zero;
    /// <summary>
    /// Target local position for the plane object. The default holds until the first non-null hit,
    /// and SetPostion overwrites it on every frame with a non-null hit, so a value from
    /// SetPlaneObjPos lasts only until then.
    /// </summary>
    private UnityEngine.Vector3 posP = new UnityEngine.Vector3(0f, -0.8f, 2.4f);
    private UnityEngine.GameObject m_PlaneObj_E;
    public UnityEngine.GameObject planePrefabX
    {
        get
        {
            return this.m_PlanePrefabX;
        }
        set
        {
            this.m_PlanePrefabX = value;
        }
    }
    public UnityEngine.GameObject planePrefabX_E
    {
        get
        {
            return this.m_PlanePrefabX_E;
        }
        set
        {
            this.m_PlanePrefabX_E = value;
        }
    }

    private void Awake()
    {
        this.m_SessionOrigin = base.GetComponent<ARSessionOrigin>();
        this.aRPlaneManager = base.GetComponent<ARPlaneManager>();
        this.aRPointCloudManager = base.GetComponent<ARPointCloudManager>();
    }

    public override void OnEnable()
    {
        base.OnEnable();
    }

    public override void OnDisable()
    {
        base.OnDisable();
    }

    public void SetPlaneObjPos(UnityEngine.Vector3 p)
    {
        this.posP = p;
    }

    /// <summary>
    /// Sets the full local rotation, but while positioning runs SetPostion replaces the Y angle
    /// with the camera's every frame, so only X and Z persist.
    /// </summary>
    public void SetPlaneObjRot(UnityEngine.Vector3 r)
    {
        if (this.m_PlaneObj)
        {
            this.m_PlaneObj.transform.localRotation = UnityEngine.Quaternion.Euler(r);
        }
    }

    public void ARPositionStart()
    {
        this.isARPositon = true;
        if (X_SingletonMonoBehaviour<ARMgr>.Instance.isSupportAr)
        {
            this.aRPlaneManager.enabled = true;
            this.aRPointCloudManager.enabled = true;
        }
        // Reactivates a companion hidden by an earlier ARPositionEnd; on a first run it is still
        // null, and CreatePlane_E activates it once it exists.
        this.PlaneObj_E_Start();
        base.StartCoroutine(this.ARPositionIE());
    }

    public void ARPositionEnd()
    {
        this.isARPositon = false;
        if (X_SingletonMonoBehaviour<ARMgr>.Instance.isSupportAr)
        {
            this.aRPlaneManager.enabled = false;
            this.aRPointCloudManager.enabled = false;
        }
        if (this.m_PlaneObj_E != null)
        {
            this.m_PlaneObj_E.SetActive(false);
        }
    }

    private System.Collections.IEnumerator ARPositionIE()
    {
        // Waits for the session origin's trackables parent, because SetPostion parents the objects
        // it creates to it in the AR case.
        while (this.m_SessionOrigin.trackablesParent == null)
        {
            yield return null;
        }
        // Read once, so a later change to ARMgr.isArTrue does not affect this run; when false, the
        // plane is steered to its parent's local origin every frame.
        bool isArTrue = X_SingletonMonoBehaviour<ARMgr>.Instance.isArTrue;
        yield return null;
        while (this.isARPositon)
        {
            if (isArTrue)
            {
                this.SetPostion(SingletonMonoBehaviour<ARHit>.Instance.Ray(this.centerPos));
            }
            else
            {
                this.SetPostion(new ArTrans(UnityEngine.Vector3.zero, UnityEngine.Quaternion.identity));
            }
            yield return null;
        }
        base.StopCoroutine(this.ARPositionIE());
    }

    private void SetPostion(ArTrans arTrans)
    {
        // A null result leaves posP unchanged, so the plane keeps easing toward the last target.
        if (arTrans != null)
        {
            this.posP = arTrans.pos;
        }
        if (this.m_PlaneObj == null)
        {
            if (X_SingletonMonoBehaviour<ARMgr>.Instance.isSupportAr)
            {
                this.m_PlaneObj = UnityEngine.Object.Instantiate<UnityEngine.GameObject>(this.planePrefabX, this.m_SessionOrigin.trackablesParent);
            }
            else
            {
                this.m_PlaneObj = UnityEngine.Object.Instantiate<UnityEngine.GameObject>(this.planePrefabX, this.transP);
            }
        }
        UnityEngine.Vector3 eulerAngles = this.m_PlaneObj.transform.localRotation.eulerAngles;
        // Keeps the plane's own X and Z tilt and copies only the camera's yaw, so the plane
        // follows the camera's heading without tilting.
        eulerAngles.y = this.m_SessionOrigin.camera.transform.localRotation.eulerAngles.y;
        // Moves a fraction deltaTime*5 of the remaining distance each frame. At 60 fps (deltaTime
        // about 0.0167) that is about 8% of the gap, and Lerp clamps the fraction to 1 once
        // deltaTime reaches 0.2.
        this.m_PlaneObj.transform.localPosition = UnityEngine.Vector3.Lerp(this.m_PlaneObj.transform.localPosition, this.posP, UnityEngine.Time.deltaTime * 5f);
        this.m_PlaneObj.transform.localRotation = UnityEngine.Quaternion.Euler(eulerAngles);
        if (this.m_PlaneObj_E == null)
        {
            this.CreatePlane_E();
        }
        // Lifts the companion 0.002 units above the plane along local up so the two surfaces do
        // not coincide, and gives it the same rotation.
        this.m_PlaneObj_E.transform.localPosition = this.m_PlaneObj.transform.localPosition + (UnityEngine.Vector3.up * 0.002f);
        this.m_PlaneObj_E.transform.localRotation = this.m_PlaneObj.transform.localRotation;
    }

    private void CreatePlane_E()
    {
        if (X_SingletonMonoBehaviour<ARMgr>.Instance.isSupportAr)
        {
            this.m_PlaneObj_E = UnityEngine.Object.Instantiate<UnityEngine.GameObject>(this.planePrefabX_E, this.m_SessionOrigin.trackablesParent);
        }
        else
        {
            this.m_PlaneObj_E = UnityEngine.Object.Instantiate<UnityEngine.GameObject>(this.planePrefabX_E, this.transP);
        }
        this.PlaneObj_E_Start();
    }

    private void PlaneObj_E_Start()
    {
        if (this.m_PlaneObj_E != null)
        {
            this.m_PlaneObj_E.SetActive(true);
        }
    }
}
