/*
 * Shows a short message: Init writes the text, through a TextLength component on the text object
 * when one is present, then passes itself to the open callback, waits showTime seconds and passes
 * itself to the close callback; Close destroys the whole object.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class MessageC : MonoBehaviour
{
    [SerializeField]
    private GameObject panel;
    [SerializeField]
    private Text cont;
    private Action action;

    private void Start()
    {
        
    }

    public GameObject Panel { get => panel; set => panel = value; }

    public async void Init(string conts, float showTime = 0.66f, Action<MessageC> mcOpen = null, Action<MessageC> mcClose = null)
    {
        if (cont.GetComponent<TextLength>())
        {
            cont.GetComponent<TextLength>().Init(conts);
        }
        else
        {
            cont.text = conts;
        }
        mcOpen?.Invoke(this);
        await new UnityEngine.WaitForSeconds(showTime);
        mcClose?.Invoke(this);
    }
    
    public void Close()
    {
        Destroy(gameObject);
    }
    
}
