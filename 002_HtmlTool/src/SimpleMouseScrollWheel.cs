/*
 * Per-frame camera control for the non-AR preview. A press outside the product list area starts a
 * drag, and its horizontal movement orbits this transform around the center. The scroll wheel
 * moves the transform along the line to the center, within a distance range. DoStart sets which of
 * these actions are allowed.
 */
using UnityEngine;

/// <summary>
/// 3D 预览（非 AR）时用鼠标/单指操作相机：左右拖动绕中心转，滚轮推近拉远
/// </summary>
public class SimpleMouseScrollWheel : X_SingletonMonoBehaviour<SimpleMouseScrollWheel>
{
    /// <summary>
    /// 绕转中心（为空时绕世界原点）
    /// </summary>
    public Transform center;
    /// <summary>
    /// 每拖动一个像素转的角度
    /// </summary>
    public float rotateSpeed = 0.2f;
    /// <summary>
    /// Change in distance per unit of the wheel axis.
    /// </summary>
    public float zoomSpeed = 2f;
    public float minDistance = 0.5f;
    public float maxDistance = 5f;
    /// <summary>
    /// 商品列表占屏幕下方的比例
    /// </summary>
    public float areaHeight = 0.4f;

    /// <summary>总开关（AR 时关）</summary>
    [HideInInspector]
    public bool canOperate;
    /// <summary>可否旋转（选中物体显示泛光时不转）</summary>
    [HideInInspector]
    public bool canRotate = true;
    /// <summary>商品列表展开中：落在列表区域里的操作不算</summary>
    [HideInInspector]
    public bool canArea;
    /// <summary>
    /// Only DoStart sets this.
    /// </summary>
    bool canZoom = true;
    bool dragging;
    Vector3 lastPos;

    /// <summary>
    /// 进入 3D 预览时开始操作
    /// </summary>
    public void DoStart(bool operate, bool rotate, bool zoom)
    {
        canOperate = operate;
        canRotate = rotate;
        canZoom = zoom;
        dragging = false;
    }

    void Update()
    {
        if (!canOperate)
        {
            return;
        }
        Vector3 pos = Input.mousePosition;
        // Screen y counts up from the bottom. On a 1920-pixel-tall screen with 0.4, the area is
        // everything below 768 pixels.
        bool inArea = canArea && pos.y < Screen.height * areaHeight;
        if (Input.GetMouseButtonDown(0))
        {
            // A drag only starts from a press outside the list area; moving into the area later
            // does not stop it.
            dragging = !inArea;
            lastPos = pos;
        }
        if (!Input.GetMouseButton(0))
        {
            dragging = false;
        }
        Vector3 c = center != null ? center.position : Vector3.zero;
        // 两指是缩放物体（TouchMgr），不转相机
        if (dragging && canRotate && Input.touchCount < 2)
        {
            // The horizontal delta since the last frame times rotateSpeed: 50 pixels at 0.2 turn
            // the camera 10 degrees about the vertical axis through the center.
            transform.RotateAround(c, Vector3.up, (pos.x - lastPos.x) * rotateSpeed);
        }
        // Updated every frame, even when not rotating, so a drag never measures from a stale
        // position.
        lastPos = pos;
        float wheel = Input.GetAxis("Mouse ScrollWheel");
        if (canZoom && !inArea && wheel != 0)
        {
            // Scrolling the wheel up shrinks the distance: 3 minus 0.1 × 2 gives 2.8, kept within
            // 0.5 to 5. The direction to the center stays the same.
            float dis = Mathf.Clamp(Vector3.Distance(transform.position, c) - wheel * zoomSpeed, minDistance, maxDistance);
            transform.position = c + (transform.position - c).normalized * dis;
        }
    }
}
