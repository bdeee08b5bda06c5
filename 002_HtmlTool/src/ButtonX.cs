/*
 * Swaps the Button's image sprite and the optional label color between two inspector-set states.
 * OnChanged(true) applies the changed pair, and false restores the original pair.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

/// <summary>
/// 按钮选中状态处理
/// </summary>
public class ButtonX : MonoBehaviour {
    public Text label;
    public Sprite originalSprite;
    public Sprite changedSprite;
    public Color originalColor;
    public Color changedColor;

    public void OnChanged(bool b) {
        if (b) {
            GetComponent<Button>().image.sprite = changedSprite;
            // The label is optional; when it is unassigned, only the sprite changes.
            if (label) {
                label.color = changedColor;
            }
        } else {
            GetComponent<Button>().image.sprite = originalSprite;
            if (label) {
                label.color = originalColor;
            }
        }
    }
}
