// 替身：Unity 的 UnityEngine.SpatialTracking.TrackedPoseDriver（非 Unity 源码，按本应用的调用写成）
using UnityEngine.XR.ARFoundation;

namespace UnityEngine.SpatialTracking
{
    /// <summary>
    /// AR 跟踪中每帧把本物体的局部位姿设为设备位姿；设备位姿是宿主接口（非 Unity 成员），
    /// 默认手机在 1.4 米高处向下 30 度，屏幕中心的射线约在前方 2.4 米处落地。
    /// </summary>
    public class TrackedPoseDriver : MonoBehaviour
    {
        public static Pose DevicePose = new Pose(new Vector3(0f, 1.4f, 0f), Quaternion.Euler(30f, 0f, 0f));

        void Update()
        {
            if (ARSession.state != ARSessionState.SessionTracking)
                return;
            transform.localPosition = DevicePose.position;
            transform.localRotation = DevicePose.rotation;
        }
    }
}
