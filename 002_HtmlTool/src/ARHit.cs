/*
 * Turns a screen point into an AR world position, by an AR Foundation raycast against tracked
 * planes, by a physics raycast against colliders on the "AR_RayPlane" layer, or by both, as
 * rayState selects. Awake takes the session origin, plane manager and raycast manager from the
 * same GameObject, so all three must sit on it. RayFree makes one attempt and may return null.
 * Ray_Center retries every frame from the screen center until something is hit, then hands the
 * result to the callback.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.XR.ARFoundation;
using UnityEngine.XR.ARSubsystems;
using System.Collections.Generic;

public class ARHit : SingletonMonoBehaviour<ARHit>
{
    public enum RayState { arFoundation = 0, arPlaneX, all }
    public RayState rayState = RayState.arPlaneX;
    ARSessionOrigin m_SessionOrigin;
    ARPlaneManager m_PlaneManager;
    ARRaycastManager m_RaycastManager;
    /// <summary>
    /// Flags passed to ARRaycastManager; a hit on any of these plane kinds counts.
    /// </summary>
    public TrackableType trackableType = TrackableType.PlaneWithinPolygon | TrackableType.PlaneWithinBounds | TrackableType.PlaneEstimated | TrackableType.PlaneWithinInfinity;

    /// <summary>
    /// Screen coordinates start at the bottom-left, so this is the middle of the screen as sized
    /// now, after any rotation or resize.
    /// </summary>
    Vector2 centerPos { get { return new Vector2(Screen.width * 0.5f, Screen.height * 0.5f); } }//是从左下角开始算起
    void Awake()
    {
        m_SessionOrigin = this.GetComponent<ARSessionOrigin>();
        m_PlaneManager = this.GetComponent<ARPlaneManager>();
        m_RaycastManager = this.GetComponent<ARRaycastManager>();
        // Physics-only mode needs no plane detection, so the plane manager is switched off;
        // rayState must be set before Awake for this choice to apply.
        if (rayState == RayState.arPlaneX && m_PlaneManager)
        {
            m_PlaneManager.enabled = false;
        }
        else if (m_PlaneManager)
        {
            m_PlaneManager.enabled = true;
        }
    }

    public void UpdateX(System.Action action = null)
    {
    }

    /// <summary>
    /// arfoundation射线不到平面 则射有平面的
    /// </summary>
    public ArTrans RayFree(Vector3 pos)
    {
        ArTrans back = null;
        switch (rayState)
        {
            case RayState.arPlaneX:
                back = RayX(pos);
                break;
            case RayState.arFoundation:
                back = Ray(pos);
                break;
            // AR Foundation is tried first and the physics layer is used only when it finds
            // nothing.
            case RayState.all:
                back = Ray(pos);
                if (back == null)
                {
                    back = RayX(pos);
                }
                break;
        }
        return back;
    }

    public void Ray_Center(System.Action<ArTrans> callback)
    {
        // The center is read when this is called, so it follows the screen size at that moment.
        StartCoroutine(GetRayPosIE(centerPos, callback));
    }

    IEnumerator GetRayPosIE(Vector3 pos, System.Action<ArTrans> callback)
    {
        ArTrans back = null;
        // There is no timeout: the loop yields one frame after each miss and runs until a hit or
        // until the coroutine is stopped with its object.
        while (back == null)
        {
            switch (rayState)
            {
                case RayState.arPlaneX:
                    back = RayX(pos);
                    break;
                case RayState.arFoundation:
                    back = Ray(pos);
                    break;
                case RayState.all:
                    back = Ray(pos);
                    if (back == null)
                    {
                        back = RayX(pos);
                    }
                    break;
            }
            yield return 0;
        }
        callback?.Invoke(back);
        this.StopCoroutine(GetRayPosIE(pos, callback));
    }

    public ArTrans Ray(Vector3 pos)
    {
        List<ARRaycastHit> hits = new List<ARRaycastHit>();

        if (m_RaycastManager.Raycast(pos, hits, trackableType))
        {
            // Only the first hit is used, and its rotation is kept, unlike RayX.
            ARRaycastHit Value = hits[0];
            Pose hitPose = Value.pose;
            hits = null;
            return new ArTrans(hitPose.position, hitPose.rotation);
        }
        hits = null;
        return null;
    }

    private ArTrans RayX(Vector3 pos)
    {
        Ray ray = m_SessionOrigin.camera.ScreenPointToRay(pos);
        RaycastHit hiy;
        // Hits are limited to 500 units and to the single "AR_RayPlane" layer; the result always
        // has identity rotation.
        if (Physics.Raycast(ray, out hiy, 500, 1 << LayerMask.NameToLayer("AR_RayPlane")))
        {
            return new ArTrans(hiy.point, Quaternion.identity);
        }
        else
        {
            return null;
        }
    }
}
