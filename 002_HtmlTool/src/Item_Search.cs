/*
 * The sure button sends the text field's current contents to the parent PT_Search's OnSearching,
 * listening only while enabled.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Xml.Serialization;

public class Item_Search : MonoBehaviour
{
    public Button sure;

    public Text text;

	void Start ()
    {
    }

    void OnEnable()
    {
        sure.onClick.AddListener(() => {
            GetComponentInParent<PT_Search>().OnSearching(text.text);
        });
    }
    
    void OnDisable()
    {
        sure.onClick.RemoveAllListeners();
    }
}
