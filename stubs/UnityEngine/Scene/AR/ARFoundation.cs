// 替身：AR Foundation 的 UnityEngine.XR.ARFoundation（非 Unity 源码，按本应用的调用写成）。
// 设备替身：是否支持 AR 由环境变量 UNITY_STUB_AR（"1" 支持）决定；AR 射线打在世界 y=0 的地面上。
using System;
using System.Collections.Generic;
using UnityEngine.XR.ARSubsystems;

namespace UnityEngine.XR.ARFoundation
{
    public enum ARSessionState
    {
        None = 0,
        Unsupported = 1,
        CheckingAvailability = 2,
        NeedsInstall = 3,
        Installing = 4,
        Ready = 5,
        SessionInitializing = 6,
        SessionTracking = 7,
    }

    /// <summary>
    /// 启用时开始检查；下一帧：支持则 Ready，否则 Unsupported；再一帧 Ready 变 SessionTracking。停用时回到 Ready，销毁时回到 None。
    /// </summary>
    public class ARSession : MonoBehaviour
    {
        public static ARSessionState state { get; private set; }

        static bool Supported
        {
            get { return Environment.GetEnvironmentVariable("UNITY_STUB_AR") == "1"; }
        }

        void OnEnable()
        {
            state = ARSessionState.CheckingAvailability;
        }

        void Update()
        {
            if (state == ARSessionState.CheckingAvailability)
                state = Supported ? ARSessionState.Ready : ARSessionState.Unsupported;
            else if (state == ARSessionState.Ready)
                state = ARSessionState.SessionTracking;
        }

        void OnDisable()
        {
            if (state > ARSessionState.Ready)
                state = ARSessionState.Ready;
        }

        void OnDestroy()
        {
            state = ARSessionState.None;
        }
    }

    public class ARSessionOrigin : MonoBehaviour
    {
        [SerializeField]
        Camera m_Camera;

        public Camera camera
        {
            get { return m_Camera; }
            set { m_Camera = value; }
        }

        /// <summary>Awake 时建的子物体 "Trackables"，平面等挂在它下面</summary>
        public Transform trackablesParent { get; private set; }

        void Awake()
        {
            if (m_Camera == null)
                m_Camera = GetComponentInChildren<Camera>();
            if (trackablesParent != null)
                return;
            GameObject go = new GameObject("Trackables");
            go.transform.SetParent(transform, false);
            trackablesParent = go.transform;
        }
    }

    /// <summary>
    /// Empty, so no planes are ever detected or created under trackablesParent; AR Foundation's
    /// plane manager spawns plane objects as surfaces are found, and its point cloud manager below
    /// does the same for feature points.
    /// </summary>
    public class ARPlaneManager : MonoBehaviour
    {
    }

    public class ARPointCloudManager : MonoBehaviour
    {
    }

    public struct ARRaycastHit
    {
        public Pose pose { get; }
        public float distance { get; }

        internal ARRaycastHit(Pose pose, float distance)
        {
            this.pose = pose;
            this.distance = distance;
        }
    }

    public class ARRaycastManager : MonoBehaviour
    {
        const TrackableType k_Planes = TrackableType.PlaneWithinPolygon | TrackableType.PlaneWithinBounds
            | TrackableType.PlaneWithinInfinity | TrackableType.PlaneEstimated;

        /// <summary>
        /// 跟踪中时，相机（同物体 ARSessionOrigin 的，否则 Camera.main）过屏幕点的射线打在 y=0 的水平地面上。
        /// </summary>
        public bool Raycast(Vector2 screenPoint, List<ARRaycastHit> hitResults, TrackableType trackableTypes)
        {
            hitResults.Clear();
            if (ARSession.state != ARSessionState.SessionTracking || (trackableTypes & k_Planes) == 0)
                return false;
            ARSessionOrigin origin = GetComponent<ARSessionOrigin>();
            Camera cam = origin != null && origin.camera != null ? origin.camera : Camera.main;
            if (cam == null)
                return false;
            Ray ray = cam.ScreenPointToRay(screenPoint);
            if (Mathf.Abs(ray.direction.y) < 1e-6f)
                return false;
            float t = -ray.origin.y / ray.direction.y;
            if (t <= 0f)
                return false;
            hitResults.Add(new ARRaycastHit(new Pose(ray.origin + ray.direction * t, Quaternion.identity), t));
            return true;
        }
    }

    /// <summary>
    /// Only holds the two fields; nothing draws the device camera feed, which AR Foundation's
    /// component renders behind the scene.
    /// </summary>
    public class ARCameraBackground : MonoBehaviour
    {
        public bool useCustomMaterial;
        public Material customMaterial;
    }
}
