// 替身：AR Foundation 的 UnityEngine.XR.ARSubsystems（非 Unity 源码，按本应用的调用写成）
using System;

namespace UnityEngine.XR.ARSubsystems
{
    [Flags]
    public enum TrackableType
    {
        None = 0,
        PlaneWithinPolygon = 1,
        PlaneWithinBounds = 2,
        PlaneWithinInfinity = 4,
        PlaneEstimated = 8,
    }
}
