/*
 * Each frame, measures the distance from a tracked object to the nearest wall in four horizontal
 * directions and shows each result as a floating text label with drawn lines. Do sets the object,
 * the probe offset and the height, and starts measuring; Stop hides the labels and clears the
 * object. LateUpdate offsets four start points from the object by size, casts each one toward the
 * walls with RectCast, and passes each result to SetTextMesh. SetTextMesh reuses, creates or hides
 * the label for that direction and returns it to be stored. Labels are created only when first
 * needed, are parented to this object, and are destroyed with this component.
 */
using UnityEngine;

/// <summary>
/// 户型测量
/// </summary>
public class ShowDistance : SingletonMonoBehaviour<ShowDistance> {
    /// <summary>
    /// 大小
    /// </summary>
    Vector3 size = Vector3.one * 0.36f;

    /// <summary>
    /// 到地面距离
    /// </summary>
    float y = 0.4f;
    /// <summary>
    /// 文本前
    /// </summary>
    GameObject frontTxtMesh;

    /// <summary>
    /// 文本后
    /// </summary>
    GameObject backtTxtMesh;

    /// <summary>
    /// 文本左
    /// </summary>
    GameObject leftTxtMesh;

    /// <summary>
    /// 文本右
    /// </summary>
    GameObject rightTxtMesh;

    /// <summary>
    /// 是否启动
    /// </summary>
    bool started;

    /// <summary>
    /// 物体
    /// </summary>
    Transform objT;
    /// <summary>
    /// 开始执行
    /// </summary>
    public void Do(Transform _objT, Vector3 _size, float _y) {

        // These values replace the defaults (size 0.36, height 0.4) and take effect on the next
        // LateUpdate.
        objT = _objT;
        size = _size;
        y = _y;

        started = true;
    }

    /// <summary>
    /// 测量停止
    /// </summary>
    public void Stop() {
        // Labels are only hidden, not destroyed, so the next Do reuses them.
        Disable();

        started = false;

        objT = null;
    }

    //过度绘制CPU优化
    public void Disable() {
        // A label can still be null if its direction has never hit a wall.
        if (frontTxtMesh != null) {
            frontTxtMesh.SetActive(false);
        }

        if (backtTxtMesh != null) {
            backtTxtMesh.SetActive(false);
        }

        if (leftTxtMesh != null) {
            leftTxtMesh.SetActive(false);
        }


        if (rightTxtMesh != null) {
            rightTxtMesh.SetActive(false);
        }

    }
    private void OnDestroy() {
        if (frontTxtMesh != null) {
            Destroy(frontTxtMesh.gameObject);
        }

        if (backtTxtMesh != null) {
            Destroy(backtTxtMesh.gameObject);
        }

        if (leftTxtMesh != null) {
            Destroy(leftTxtMesh.gameObject);
        }


        if (rightTxtMesh != null) {
            Destroy(rightTxtMesh.gameObject);
        }

    }

    private void LateUpdate() {
        // Nothing runs before Do or after Stop. A destroyed object also compares equal to null
        // under Unity's rules, which stops measuring.
        if (!started || objT == null) {
            return;
        }

        //计算距离
        var pos = objT.position;

        // Every ray is cast at height y whatever the object's own height. Example: an object at y
        // 1.2 is still probed at 0.4.
        pos.y = y;

        var posFront = pos;
        var posBack = pos;
        var posLeft = pos;
        var posRight = pos;

        // Start points sit size away from the center on each axis, so each distance is measured
        // from that offset point, not from the object's center.
        posFront.z += size.z;
        posBack.z -= size.z;
        posLeft.x -= size.x;
        posRight.x += size.x;

        // The order front, back, left, right matches ids 0 to 3 passed to SetTextMesh.
        var status0 = RectCast(posFront, out Vector3 _posFront, out float dis0, CastF.front);
        var status1 = RectCast(posBack, out Vector3 _posBack, out float dis1, CastF.back);
        var status2 = RectCast(posLeft, out Vector3 _posLeft, out float dis2, CastF.left);
        var status3 = RectCast(posRight, out Vector3 _posRight, out float dis3, CastF.right);

        //刷新内容
        frontTxtMesh = SetTextMesh(status0, posFront, _posFront, dis0, 0);
        backtTxtMesh = SetTextMesh(status1, posBack, _posBack, dis1, 1);
        leftTxtMesh = SetTextMesh(status2, posLeft, _posLeft, dis2, 2);
        rightTxtMesh = SetTextMesh(status3, posRight, _posRight, dis3, 3);

    }

    /// <summary>
    /// 设置刷新
    /// </summary>
    /// <param name="b"></param>
    /// <param name="pos">自身物体</param>
    /// <param name="_pos">相交物体</param>
    /// <param name="_dis">距离</param>
    /// <param name="id">生成类型 (0 1 2  3)</param>
    /// <returns></returns>
    GameObject SetTextMesh(bool b, Vector3 pos, Vector3 _pos, float _dis, int id) {
        //判断相交存在与否
        GameObject _mesh = null;

        // The id chooses which stored label belongs to this direction.
        switch (id) {
            case 0:
                _mesh = frontTxtMesh;
                break;
            case 1:
                _mesh = backtTxtMesh;
                break;
            case 2:
                _mesh = leftTxtMesh;
                break;
            case 3:
                _mesh = rightTxtMesh;
                break;
        }

        // Without a valid hit, the label is hidden and no line is drawn, but the label is kept for
        // reuse.
        if (!b) {
            if (_mesh != null) {
                _mesh.SetActive(false);
            }

            return _mesh;
        }

        //相交还存在时
        if (_mesh != null) {
            // Shows up to three decimals. Example: 2.5 becomes "2.5m" and 1.23456 becomes
            // "1.235m".
            _mesh.GetComponent<TextMesh>().text = _dis.ToString("0.###") + "m";
            // The label sits at the midpoint between the start point and the wall hit.
            _mesh.transform.position = (pos + _pos) * 0.5f;
        } else {
            _mesh = GenRuleMesh((pos + _pos) * 0.5f, _dis, id);
        }

        _mesh.SetActive(true);
        // Lines are issued on every LateUpdate while the hit stays valid.
        DrawLine(pos, _pos, new Color(0f, 0.96f, 0.14f), id);//要绘制的线

        return _mesh;
    }

    void DrawLine(Vector3 pos, Vector3 _pos, Color color, int id) {
        zaltevan.Gizmos.DrawLine(pos, _pos, color);

        var posA = pos; var posB = pos; var _posA = _pos; var _posB = _pos;
        // Adds end ticks 0.24 long across the ray: along x for the front and back rays, and along
        // z for the left and right rays.
        if (id == 0 || id == 1) {
            posA.x -= 0.12f;
            posB.x += 0.12f;

            _posA.x -= 0.12f;
            _posB.x += 0.12f;
        } else {
            posA.z -= 0.12f;
            posB.z += 0.12f;

            _posA.z -= 0.12f;
            _posB.z += 0.12f;
        }

        zaltevan.Gizmos.DrawLine(posA, posB, color);
        zaltevan.Gizmos.DrawLine(_posA, _posB, color);
    }

    /// <summary>
    /// 射线检测任务墙体
    /// </summary>
    /// <param name="rect"></param>
    /// <returns>穿过墙体  _pos 相交点   _dis 到相交点距离</returns>
    bool RectCast(Vector3 pos, out Vector3 _pos, out float _dis, CastF castF) {
        var vec = Vector3.forward;

        switch (castF) {
            case CastF.front:
                vec = Vector3.forward;
                break;
            case CastF.back:
                vec = Vector3.back;
                break;
            case CastF.left:
                vec = Vector3.left;
                break;
            case CastF.right:
                vec = Vector3.right;
                break;
        }


        // Only colliders on PublicManager's wall layer mask are hit, up to 500 units away.
        if (Physics.Raycast(pos, vec,
             out RaycastHit hit, 500f, (int)SingletonMonoBehaviour<PublicManager>.Instance.layerMaskWall3d)) {
            _pos = hit.point;
            _dis = Vector3.Distance(pos, _pos);

            // A hit within 0.2 of the start point counts as no result, though _pos and _dis are
            // still filled in.
            if (Vector3.Distance(pos, _pos) > 0.2f) {
                return true;
            }

            return false;
        }

        // The out parameters must be set on every path; these zeros go unused because false is
        // returned.
        _pos = Vector3.zero;
        _dis = 0f;
        return false;
    }

    /// <summary>
    /// Instantiates the ruler prefab from Resources, parents it to this object, shrinks it to 0.1
    /// scale and lays it flat with a 90-degree x rotation. The name includes the id, for example
    /// "2_xian" for the left label.
    /// </summary>
    GameObject GenRuleMesh(Vector3 pos, float v, int index = 0) {
        var ruleMesh = Instantiate(
            Resources.Load("Gizmo/3dRuler") as GameObject);
        ruleMesh.GetComponent<TextMesh>().text = v.ToString("0.###") + "m";
        ruleMesh.transform.SetParent(transform);
        ruleMesh.name = index + "_xian";
        ruleMesh.transform.localScale = Vector3.one * 0.1f;
        ruleMesh.transform.localEulerAngles = new Vector3(90f, 0f, 0f);
        ruleMesh.transform.position = pos;
        return ruleMesh;
    }

    /// <summary>
    /// 射线朝向
    /// </summary>
    public enum CastF {
        /// <summary>
        /// 朝前
        /// </summary>
        front,
        /// <summary>
        /// 朝后
        /// </summary>
        back,
        /// <summary>
        /// 朝左
        /// </summary>
        left,
        /// <summary>
        /// 朝右
        /// </summary>
        right
    }
}
