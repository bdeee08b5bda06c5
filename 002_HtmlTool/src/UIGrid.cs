/*
 * Lays out the child RectTransforms in rows from the top-left corner, wrapping to a new row when
 * the running x passes the screen width minus the right padding. Children whose row starts below
 * the height minus the bottom padding are deactivated. OnCheckGrid starts a coroutine that waits
 * until the expected number of children exist before it runs the layout.
 */
using DG.Tweening;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class UIGrid : MonoBehaviour
{
    /// <summary>
    /// Width comes from Screen.width, and height comes from this object's own rect.
    /// </summary>
    private Vector2 size = Vector2.zero;

    /// <summary>
    /// As used below, x is the left padding, y the right, z the top and w the bottom.
    /// </summary>
    public Vector4 Pading = Vector4.zero;
    public Vector2 Spacing = Vector2.zero;

    void Start()
    {
    }

    public void OnCheckGrid(int count)
    {
        StartCoroutine(CheckGridIE(count));
    }

    IEnumerator CheckGridIE(int count)
    {
        // Polls once per frame until the child count equals count, then waits one more frame
        // before the layout runs.
        while (transform.childCount != count)
        {
            yield return null;
        }
        yield return null;
        CheckGrid();
        StopCoroutine(CheckGridIE(count));
    }

    void CheckGrid()
    {
        size = new Vector2(Screen.width, GetComponent<RectTransform>().rect.height);
        // x_py is the right edge of the current row so far, y_py is the current row's height
        // including spacing, and y_next is the top offset of the current row.
        float x_py = Pading.x, y_py = 0, y_next = Pading.z;
        int row = 0;
        for (int i = 0; i < transform.childCount; i++)
        {
            RectTransform child = transform.GetChild(i).GetComponent<RectTransform>();
            if (child)
            {
                // Anchors each child to the top-left, so positive x runs right and negative y runs
                // down.
                child.anchorMax = Vector2.up;
                child.anchorMin = Vector2.up;
                x_py += child.sizeDelta.x + Spacing.x;
                if (y_py < child.sizeDelta.y + Spacing.y)
                {
                    y_py = child.sizeDelta.y + Spacing.y;
                }
                // Example: width 400, Pading.x and Pading.y 10, Spacing.x 5, children 100 wide.
                // Edges run 115, 220, 325, and then 430, which is more than 390, so the row wraps
                // and x_py becomes 115. The first child is centred at 115 - 50 - 5 = 60.
                if (x_py > size.x - Pading.y)
                {
                    row++;
                    y_next += y_py;
                    x_py = child.sizeDelta.x + Spacing.x + Pading.x;
                    y_py = child.sizeDelta.y + Spacing.y;
                }
                child.anchoredPosition = new Vector2(x_py - child.sizeDelta.x * 0.5f - Spacing.x, -y_next - y_py * 0.5f + Spacing.y);
                if (y_next > size.y - Pading.w)
                {
                    transform.GetChild(i).gameObject.SetActive(false);
                }
            }
        }
    }
}
