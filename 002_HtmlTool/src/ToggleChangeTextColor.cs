/*
 * Restyles a Toggle's label by state: on uses djColor, or white when IsSpese is set, and hides a
 * child named "Image"; off uses mrColor and shows it. OnEnable finds the Toggle, the label and
 * that child and colours the label for the current state. Start runs after the first OnEnable,
 * subscribes to onValueChanged once and finds an optional "default" child Image that is enabled
 * only while the toggle is off.
 */
using UnityEngine;
using UnityEngine.UI;

public class ToggleChangeTextColor : MonoBehaviour
{

    private Toggle toggle;
    private Text text1;
    public Color32 mrColor = new Color32(66, 78, 87, 255);
    public Color32 djColor = new Color32(0, 187, 185, 255);
    public Color32 WhilteColro = new Color32(255, 255, 255, 255);
    GameObject LastImage;
    Image defaultImg;
    public bool IsSpese = false;
    // Use this for initialization
    void Start()
    {
        // Relies on OnEnable having found a Text; without one, no listener is ever attached.
        if (null == text1)
        {
            return;
        }

        if (null != toggle)
        {
            toggle.onValueChanged.AddListener(ChangeTextColor);
        }

        if (null == defaultImg)
        {
            Transform Defaultimage = transform.Find("default");
            if ((bool)Defaultimage)
            {
                defaultImg = Defaultimage.gameObject.GetComponent<Image>();
            }
        }
    }
    private void OnEnable()
    {
        toggle = gameObject.GetComponent<Toggle>();
        if (null == toggle)
        {
            return;
        }
        text1 = transform.GetComponentInChildren<Text>();
        // Find returns null when no "Image" child exists, so reading gameObject throws; the empty
        // catch leaves LastImage null and the later null checks skip it.
        try
        {
            LastImage = transform.Find("Image").gameObject;
        }
        catch
        {

        }

        if (toggle.isOn)
        {
            text1.color = djColor;

            if (LastImage != null)
            {
                LastImage.gameObject.SetActive(false);
            }


        }
        else
        {
            text1.color = mrColor;
            if (LastImage != null)
            {
                LastImage.gameObject.SetActive(true);
            }

        }


    }

    void ChangeTextColor(bool Value)
    {
        if (null == text1)
        {
            return;

        }

        if (defaultImg != null)
        {
            // The default image shows only while the toggle is off.
            defaultImg.enabled = !Value;
        }
        if (Value)
        {

            text1.color = djColor;
            if (LastImage != null)
            {
                LastImage.gameObject.SetActive(false);
            }

            // Overrides the selected colour just set above.
            if (IsSpese)
            {
                text1.color = WhilteColro;
            }
        }
        else
        {
            text1.color = mrColor;
            if (LastImage != null)
            {
                LastImage.gameObject.SetActive(true);
            }

        }

    }
}
