/*
 * Holds scene references for an update indicator: root, text, arrow and waiting icon.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class Item_Update : MonoBehaviour
{
    public GameObject mRoot;
    public Text mText;
    public GameObject mArrow;
    public GameObject mWaitingIcon;
}
