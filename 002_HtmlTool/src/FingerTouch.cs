/*
 * Scales the attached object with a two-finger pinch and tweens it back to unit scale after a
 * single tap. Update compares the current touch count with the previous frame's count, which is
 * kept in clicks. From that change it detects a pinch ending when fingers lift, and a tap when one
 * finger goes down and all fingers lift without a second finger. Pinch start records the finger
 * distance and current scale. Each move then scales by the ratio of the current distance to the
 * starting distance, applied through DOTween.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.EventSystems;

public class FingerTouch : MonoBehaviour {
    bool clicked;   //单击
    bool pinched;   //双曲
    bool firstPinched;  //只执行一次
    bool pointClicked;

    //距离比例
    float disStart;
    Vector3 startSize;
    float scale;

    int clicks;
    int clickMax;   //Input 触控数量

    void Update() {
        if (Input.touches.Length == 0) {
            // On the first empty frame after touches, only the pinch end is handled. The tap check
            // waits for the next empty frame, when clicks is already 0.
            if (clicks > 0) {
                if (pinched) {
                    pinched = false;
                    OnPinchEnd();
                }
            } else if (clickMax == 1) {
                // Reached only if the last touch sequence never had two fingers, because a second
                // finger sets clickMax to 2.
                OnPointerClick();
                clickMax = 0;
            }

            clicks = 0;

        } else if (Input.touches.Length == 1) {
            // Dropping from two fingers to one ends the pinch at once.
            if (clicks > 1) {
                if (pinched) {
                    pinched = false;
                    OnPinchEnd();
                }
            } else if (clicks < 1) {
                clickMax = 1;
            }

            clicks = 1;
        } else if (Input.touches.Length > 1) {
            if (clicks < 2) {
                clickMax = 2;
            }


            //触控在UI上
            if (!EventSystem.current.IsPointerOverGameObject(Input.GetTouch(0).fingerId)
                && !EventSystem.current.IsPointerOverGameObject(Input.GetTouch(1).fingerId)) {
                return;
            }

            if (!pinched) {
                pinched = true;
                OnPinchBegin();

            }

            OnPinchMove();
            clicks = 2;
        }

    }



    void OnStartPinck() {


    }

    void OnPinchBegin() {

        // firstPinched stays set until a pinch ends with scale exactly 1, so StartCurrSelection
        // runs once per such cycle.
        if (!firstPinched) {
            StartCurrSelection();
        }

        disStart = Vector3.Distance(Input.touches[0].position, Input.touches[1].position);
        startSize = transform.localScale;

    }

    void OnPinchMove() {
        // Ratio of the current finger distance to the starting one. Example: fingers 200 px apart
        // at the start and 300 px now give 1.5.
        var dis = Vector3.Distance(Input.touches[0].position, Input.touches[1].position) / disStart;
        Scaling(dis, transform);

    }

    void OnPinchEnd() {
        // Exact equality: the selection ends only when the last computed scale is exactly 1.
        if (scale == 1f) {
            EndCurrSelection();
        }
    }

    /// <summary>
    /// 缩放
    /// </summary>
    /// <param name="_dis"></param>
    /// <param name="transform"></param>
    void Scaling(float _dis, Transform transform) {
        // Only the x component drives a uniform scale. Example: a start scale of 2 and a ratio of
        // 1.5 give a scale of 3.
        scale = (startSize * _dis).x;

        // Values above 3 or below 0.4 start no tween, but the scale field still keeps the rejected
        // value.
        if (scale > 3f || scale < 0.4f) {
            return;
        }

        // When a tween ends below 1, OnPointerClick restores unit scale unless a pinch is still
        // active.
        transform.DOScale(scale, 0.8f).OnComplete(() => {
            if (scale < 1f) {
                OnPointerClick();
            }
        });
    }


    //单机复位 放大缩小
    public void OnPointerClick() {

        if (!pinched) {
            if (transform.localScale.x > 1) {
                // Duration depends on the scale field, not localScale. Example: a scale of 2 gives
                // |1 - 2| / 2 = 0.5 s.
                transform.DOScale(Vector3.one * 1f, Mathf.Abs(1 - scale) / scale);
            } else  if (transform.localScale.x < 1) {
                // Example: a scale of 0.6 gives a 0.4 s tween.
                transform.DOScale(Vector3.one * 1f, 1 - scale);
            }
        }
    }

    /// <summary>
    /// 物体执行前操作
    /// </summary>
    void StartCurrSelection() {
        //首次触屏修改
        firstPinched = true;
    }

    void EndCurrSelection() {
        //结束一次触屏修改
        firstPinched = false;
    }
}
