/*
 * Slides a panel sideways and rotates an optional arrow each time the attached Button is clicked.
 * Start records the panel's starting local x as the open position. Each click flips isOpen and
 * uses DOTween to move the panel back to that x, or one screen width to its left. The listener is
 * added on enable and removed on disable, so enabling the object again does not stack handlers.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class ButtonX_Move_A : MonoBehaviour
{
    public Transform moveT;
    [Space(10f)]
    public Transform moveUI;  //箭头UI 旋转
    float width;
    public bool isOpen = true;
    public float time = 0.3f;

    void Start() {
        if (moveT != null) {
            // Captured once; both tween targets are measured from this value.
            width = moveT.localPosition.x;
        }
    }

    private void OnEnable() {
        if (GetComponent<Button>()) {
            GetComponent<Button>().onClick.AddListener(OnClick);
        }

    }
    private void OnDisable() {
        if (GetComponent<Button>()) {
            GetComponent<Button>().onClick.RemoveListener(OnClick);
        }
    }

    /// <summary>
    /// 管理菜单
    /// </summary>
    void OnClick() {
        // The flag flips even when moveT is null, so isOpen keeps counting clicks.
        isOpen = !isOpen;

        if (moveT == null) {
            return;
        }

        if (isOpen) {
            moveT.DOLocalMoveX(width, time, true);

            //箭头恢复
            if (moveUI != null) {
                moveUI.DOLocalRotate(Vector3.forward * 90f, time * 0.5f);
            }
        } else {
            // Example: with width 0 and a 1080-pixel-wide screen, the panel tweens to local x
            // -1080. The third argument snaps the tween to whole values.
            moveT.DOLocalMoveX(width - Screen.width, time, true);

            //箭头旋转
            if (moveUI != null) {
                moveUI.DOLocalRotate(Vector3.zero, time * 0.5f);
            }

        }
    }
}
