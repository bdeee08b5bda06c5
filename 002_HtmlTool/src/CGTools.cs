/*
 * Static Unity helpers that destroy objects in play or edit mode, wrap and clamp angles, search
 * hierarchies, set layers, measure renderer bounds and a camera distance for them, time intervals
 * and read mouse drag deltas. GetBounds can feed GetCameraDistance, and DestroyAllChildren and the
 * Transform overload both go through the GameObject Destroy. Two groups of static fields keep
 * state between calls. lastTime and costTime link ResetLastTime, PrintTimeCost and TimeCost.
 * previousMouseX and previousMouseY carry the pointer position across GetMouseMoveDelta calls, so
 * that method expects one call per frame.
 */
using System;
using System.Diagnostics;
using System.Security.Cryptography;
using UnityEngine.EventSystems;
using UnityEngine;

public class CGTools
{
    //Cached time for PrintTimeCost
    static private float lastTime = 0;
    /// <summary>
    /// Seconds measured by the latest PrintTimeCost call, read through TimeCost.
    /// </summary>
    static private float costTime = 0;

    public static void Destroy(UnityEngine.Object obj)
    {
        if (obj != null)
        {
            // Deferred Destroy cannot be used in edit mode, so DestroyImmediate is used there
            // instead. In play mode a GameObject is first detached, so it leaves its parent's
            // child list at once even though Destroy only takes effect later in the frame.
            if (Application.isPlaying)
            {
                if (obj is GameObject)
                {
                    (obj as GameObject).transform.SetParent(null);
                }
                UnityEngine.Object.Destroy(obj);
            }
            else
            {
                UnityEngine.Object.DestroyImmediate(obj);
            }
        }
    }
    public static void Destroy(Transform tran)
    {
        if (tran != null)
        {
            Destroy(tran.gameObject);
        }
    }

    /// <summary>
    /// Shifts by at most one turn before clamping, so -400 becomes -40 but -800 only becomes -440.
    /// </summary>
    public static float ClampAngle(float angle, float min, float max)
    {
        if (angle < -360)
        {
            angle += 360;
        }
        if (angle > 360)
        {
            angle -= 360;
        }
        return Mathf.Clamp(angle, min, max);
    }
    // 根据z轴方向与目标方向的夹角  求得航天飞机前进朝向
    public static float AngleBetweenForward2Vector(Vector3 targetVec)
    {
        // Flattening onto the XZ plane keeps height out of the heading. For example, (1,0,0) gives
        // 90 and (-1,0,0) gives 270, while straight ahead with x = 0 takes the else branch and
        // gives 360, not 0.
        targetVec.y = 0;
        float angles = 0.0f;
        if (targetVec.x > 0)
        {
            angles = Vector3.Angle(Vector3.forward, targetVec);
        }
        else
        {
            angles = 360f - Vector3.Angle(Vector3.forward, targetVec);
        }
        return angles;
    }
    /// <summary>
    /// 拷贝坐标，用法需特别小心！
    /// </summary>
    /// <param name="source"></param>
    /// <param name="target"></param>
    public static void CopyTransform(Transform source, Transform target)
    {
        // Copies world position and rotation only; scale and parent are left unchanged.
        target.position = source.position;
        target.rotation = source.rotation;
    }
    /// <summary>
    /// 删除子物体
    /// </summary>
    /// <param name="parent"></param>
    public static void DestroyAllChildren(Transform parent)
    {
        if (parent == null)
        {
            return;
        }
        // Runs backwards because each Destroy removes the child from the list at once (detached in
        // play mode, gone in edit mode), which shrinks childCount; a forward index would skip
        // children.
        for (int i = parent.childCount - 1; i >= 0; i--)
        {
            Destroy(parent.GetChild(i).gameObject);
        }
    }
    /// <summary>
    /// 卸载资源
    /// </summary>
    /// <param name="assetBundle"></param>
    public static void UnloadAssetBundleSafe(AssetBundle assetBundle)
    {
        if (assetBundle != null)
        {
            // Unload(false) frees the bundle but leaves assets already loaded from it alive.
            assetBundle.Unload(false);
        }
    }
    /// <summary>
    /// Checks go itself first and then walks up the parents, returning the nearest match; if none
    /// is found, t holds the last failed lookup, which is null.
    /// </summary>
    public static T FindInParents<T>(GameObject go) where T : Component
    {
        if (go == null)
        {
            return default(T);
        }
        T t = go.GetComponent<T>();
        if (t != null)
        {
            return t;
        }
        for (Transform transform = go.transform.parent; transform != null; transform = transform.parent)
        {
            t = transform.gameObject.GetComponent<T>();
            if (t != null)
            {
                break;
            }
        }
        return t;
    }

    [DebuggerHidden]
    [DebuggerStepThrough]
    static public float WrapAngle(float angle)
    {
        // Brings the angle into [-180, 180]: 370 becomes 10, -190 becomes 170, and 540 stops at
        // 180.
        for (; angle > 180f; angle -= 360f) ;
        for (; angle < -180f; angle += 360f) ;
        return angle;
    }

    static public LayerMask NameToLayerMask(string layerName)
    {
        int layermask = 0;
        // NameToLayer returns -1 for an unknown name, which leaves the mask at 0; layer 8 gives
        // 256.
        int layer = LayerMask.NameToLayer(layerName);
        if (layer >= 0)
            layermask |= (1 << layer);
        return layermask;
    }

    /// <summary>
    /// 设置物体GameObject与所有的子物体Transform的层
    /// </summary>
    /// <param name="target"></param>
    /// <param name="theLayerName"></param>
    static public void SetLayer(GameObject target, string theLayerName)
    {
        SetLayer(target, LayerMask.NameToLayer(theLayerName));
    }
    static public void SetLayer(GameObject target, int theLayer)
    {
        target.layer = theLayer;
        // This call includes target itself, but without includeInactive it skips inactive
        // children, so those keep their old layer.
        var list = target.GetComponentsInChildren<Transform>();
        foreach (var v in list)
        {
            v.gameObject.layer = theLayer;
        }
    }

    /// <summary>
    /// 获取一个列表中的最大值
    /// </summary>
    /// <param name="floatArr"></param>
    /// <returns></returns>
    static public float GetMax(float[] floatArr)
    {
        int length = floatArr.Length;
        // floatArr[0] is read without a check, so the array needs at least one element.
        float value = floatArr[0];
        for (int i = 1; i < length; i++)
        {
            if (value < floatArr[i])
            {
                value = floatArr[i];
            }
        }
        return value;
    }

    /// <summary>
    /// 获取一个GameObject组件中的所有MeshRenderer的bounds
    /// </summary>
    /// <param name="resouce"></param>
    /// <returns></returns>
    static public Bounds GetBounds(GameObject resouce)
    {
        MeshRenderer[] meshes = resouce.GetComponentsInChildren<MeshRenderer>();
        Bounds bounds = new Bounds();
        foreach (Renderer render in meshes)
        {
            // A default Bounds has zero size at the origin, so the first renderer replaces it
            // instead of stretching it to include the origin. With no renderers, the zero bounds
            // is returned.
            if (bounds.size != Vector3.zero)
            {
                bounds.Encapsulate(render.bounds);
            }
            else
            {
                bounds = render.bounds;
            }
        }
        return bounds;
    }

    /// <summary>
    /// 获取一个B盒子对固定相机而言最合适的远近
    /// </summary>
    /// <param name="b"></param>
    /// <param name="fieldOfView"></param>
    /// <returns></returns>
    static public float GetCameraDistance(Bounds b, float fieldOfView)
    {
        float distance = -1f;
        // Zero-size bounds, such as GetBounds returns for an object with no MeshRenderer, yields
        // -1.
        if (b.size != Vector3.zero)
        {
            Vector3 childSize = b.size;
            distance = Mathf.Max(new float[3]
            {
                    childSize.x,
                    childSize.y,
                    childSize.z
            });

            // Appropriate number-fiddling to get reasonable scale for a wide range of model sizes.
            float c = 0.8f / Mathf.Tan(fieldOfView / 2 * Mathf.Deg2Rad);
            // The largest side is scaled by 0.8 / tan(fov/2). At fov 60, tan 30° is about 0.577,
            // so c is about 1.386 and a 2-unit box gives about 2.77.
            distance *= c;
        }
        return distance;
    }

    /// <summary>
    /// 将时间计时置零。
    /// </summary>
    static public void ResetLastTime()
    {
        // Time.timeSinceLevelLoad restarts when a scene loads, so an interval that spans a load
        // comes out wrong.
        lastTime = Time.timeSinceLevelLoad;
    }

    /// <summary>
    /// 计算从调这个方法到上次调的时间
    /// </summary>
    /// <param name="title"></param>
    static public void PrintTimeCost(string title)
    {
        // Also restarts the measurement, so calls in a row measure back-to-back intervals.
        costTime = Time.timeSinceLevelLoad - lastTime;
        lastTime = Time.timeSinceLevelLoad;
    }

    /// <summary>
    /// 获取上次调的时间
    /// </summary>
    static public float TimeCost { get { return costTime; } }

    /// <summary>
    /// float.MinValue marks "no previous position" until a press or a held button records one.
    /// </summary>
    static private float previousMouseX = float.MinValue;
    static private float previousMouseY = float.MinValue;

    /// <summary>
    /// 获取鼠标的精度控制在1单位
    /// </summary>
    /// <returns></returns>
    public static Vector2 GetMouseMoveDelta()
    {
        float deltaX = 0;
        float deltaY = 0;

        // On the press frame only the position is recorded and the delta is 0; this branch runs
        // first even though GetMouseButton is also true on that frame.
        if (Input.GetMouseButtonDown(0))
        {
            previousMouseX = Input.mousePosition.x;
            previousMouseY = Input.mousePosition.y;
        }
        else if (Input.GetMouseButton(0))
        {
            // Covers a button that was already held when tracking had no stored position, so the
            // first delta is 0 instead of huge.
            if (previousMouseX == float.MinValue)
                previousMouseX = Input.mousePosition.x;
            if (previousMouseY == float.MinValue)
                previousMouseY = Input.mousePosition.y;

            deltaX = Input.mousePosition.x - previousMouseX;
            deltaY = Input.mousePosition.y - previousMouseY;

            previousMouseX = Input.mousePosition.x;
            previousMouseY = Input.mousePosition.y;
        }
        else if (Input.GetMouseButtonUp(0))
        {
            previousMouseX = float.MinValue;
            previousMouseY = float.MinValue;
        }
        // Raw pixels are divided by 10, and any axis above 10 after scaling (over 100 pixels) is
        // dropped to 0. For example, 35 px becomes 3.5 and 150 px becomes 0.
        deltaX = deltaX / 10;
        deltaY = deltaY / 10;

        if (Mathf.Abs(deltaX) > 10)
        {
            deltaX = 0;
        }
        if (Mathf.Abs(deltaY) > 10)
        {
            deltaY = 0;
        }
        return new Vector2(deltaX, deltaY);
    }

    public static Transform FindChild(Transform go, string key)
    {
        // Find handles direct child names and '/' paths first. After that comes a depth-first
        // search by exact name, which returns the first match in child order.
        var target = go.transform.Find(key);
        if (target == null)
        {
            foreach (Transform x in go.transform)
            {
                if (x.name.Equals(key))
                {
                    target = x;
                    break;
                }
                else if (x.childCount > 0)
                {
                    var t = CGTools.FindChild(x, key);
                    if (t != null)
                    {
                        target = t;
                        break;
                    }
                }
            }
        }
        return target;
    }

    public static bool IsRightMouseButtonDown(PointerEventData eventData)
    {
        return false;
    }
    static public bool IsPointerOnUI()
    {
        // Needs both a pointer over an EventSystem raycast target and a currently selected object,
        // so hovering UI with nothing selected returns false.
        return EventSystem.current.IsPointerOverGameObject() && EventSystem.current.currentSelectedGameObject != null;
    }

}
