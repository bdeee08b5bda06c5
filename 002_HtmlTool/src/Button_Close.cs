/*
 * While enabled, a click on this object's Button deactivates obj if it is assigned and active; the
 * listener is added on enable and removed on disable.
 */
using UnityEngine;
using UnityEngine.UI;
public class Button_Close : MonoBehaviour
{
    public GameObject obj;
    void OnEnable()
    {
        GetComponent<Button>().onClick.AddListener(OnClick);
    }
    void OnDisable()
    {
        GetComponent<Button>().onClick.RemoveListener(OnClick);
    }
    void OnClick()
    {
        if (obj && obj.activeInHierarchy)
        {
            obj.SetActive(false);
        }
    }
}
