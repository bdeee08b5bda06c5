/*
 * Spawns message popups from three prefabs under one shared parent transform, then passes the
 * content to the component on the new object. If the prefab lacks the expected component, the new
 * instance is destroyed straight away. MesSet carries the title and content text, their sizes and
 * colours, and the button flags used by the first two popup kinds.
 */
using UnityEngine;
using DG.Tweening;
using System;

public class MesMgr : X_SingletonMonoBehaviour<MesMgr>
{
    /// <summary>
    /// Parent transform that every popup is instantiated under.
    /// </summary>
    [SerializeField]
    Transform mesP;
    public GameObject mesObjA;
    public GameObject mesObjAB;
    public GameObject mesObjC;
    // Use this for initialization
    void Start()
    {

    }

    /// <summary>
    /// 创建最基础的一个按钮弹框
    /// </summary>
    public bool CreateBt(MesSet mesSet, Action sure =null, Action cancel = null) 
    {
        // Instantiates the popup first and checks for MessageA afterwards. A missing component
        // therefore yields a destroyed object and a false return rather than an exception.
        GameObject messageObj = Instantiate(mesObjA, this.mesP);
        if (messageObj.GetComponent<MessageA>())
        {
            messageObj.GetComponent<MessageA>().SetMes(mesSet, sure, cancel);
        }
        else
        {
            Destroy(messageObj);
            return false;
        }
        return true;
    }

    /// <summary>
    /// Returns the configured MessageB so the caller can keep working with it. Returns null if the
    /// prefab has no MessageB.
    /// </summary>
    public MessageB CreateSb(MesSet mesSet, Action sure = null)
    {
        GameObject messageObj = Instantiate(mesObjAB, this.mesP);
        MessageB messageB = messageObj.GetComponent<MessageB>();
        if (messageB != null)
        {
            messageObj.GetComponent<MessageB>().SetMes(mesSet, sure);
        }
        else
        {
            Destroy(messageObj);
            return null;
        }
        return messageB;
    }

    /// <summary>
    /// No result is returned. showTime defaults to 0.66, and the open and close callbacks receive
    /// the MessageC instance.
    /// </summary>
    public void CreateC(string conts, float showTime = 0.66f, Action<MessageC> mcOpen = null, Action<MessageC> mcClose = null)
    {
        GameObject messageObj = Instantiate(mesObjC, this.mesP);
        if (messageObj.GetComponent<MessageC>() != null)
        {
            messageObj.GetComponent<MessageC>().Init(conts, showTime, mcOpen, mcClose);
        }
        else
        {
            Destroy(messageObj);
        }
    }
}

/// <summary>
/// Default settings are red 38-size title text and grey 38-size content text. A_sureClose is the
/// only flag the three-argument constructor sets.
/// </summary>
public class MesSet
{
    public string title = "";
    public string cont = "";
    public int titleSize = 38;
    public Color titleColor = Color.red;
    public int contSize = 38;
    public Color contColor = new Color(0.54f, 0.54f, 0.54f);
    public bool A_sureClose = true;
    //是否只有确认按钮
    public bool A_onlySure = true;
    //是否有确认按钮
    public bool B_hasSure = true;

    public MesSet()
    {

    }
    public MesSet(string _title, string _cont)
    {
        title = _title;
        cont = _cont;
    }

    public MesSet(string _title, string _cont, bool _close)
    {
        title = _title;
        cont = _cont;
        A_sureClose = _close;
    }
}
