/*
 * Shows a countdown on an error panel, then asks the parent PT_Web to reload and hides the panel,
 * either when the countdown ends or when the button is pressed. The duration is the parent's
 * viewUpdateTime when a PT_Web parent exists, otherwise 0.1 seconds.
 */
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using System;
using UnityEngine;
using UnityEngine.UI;


public class ErrorWebView : MonoBehaviour
{
    public Text text;
    public Button jumpPageB;
    float viewUpdateTime = 0.1f;


    private void OnEnable()
    {
        if (GetComponentInParent<PT_Web>())
        {
            viewUpdateTime = GetComponentInParent<PT_Web>().viewUpdateTime;
        }
        Uptatetime();
        // Added here and removed in OnDisable, so each activation holds a single listener.
        jumpPageB.onClick.AddListener(OnJumpPageB);
    }
    private void OnDisable()
    {
        jumpPageB.onClick.RemoveListener(OnJumpPageB);
    }
    private void OnJumpPageB()
    {
        StopCoroutine(UptateIE());
        if (GetComponentInParent<PT_Web>())
        {
            GetComponentInParent<PT_Web>().ReLoad(true);
        }
        gameObject.SetActive(false);
    }




    private async void Uptatetime()
    {
        if (text == null)
            return;
        await UptateIE();
    }

    IEnumerator UptateIE()
    {
        yield return new WaitForSeconds(0.2f);
        // With the default 0.1 this rounds to 0, so the loop is skipped and the reload follows the
        // 0.2-second wait.
        int realWith = Mathf.RoundToInt(viewUpdateTime);
        int cachedTextWith = 0;
        float tarttime = Time.time;
        while (realWith > 0)
        {

            // Remaining seconds: with a duration of 5 and 1.6 s elapsed this gives 3.4, shown as
            // 3.
            float time = (viewUpdateTime - Time.time) + tarttime;

            realWith = Mathf.RoundToInt(time);
            if (cachedTextWith != time)
            {
                cachedTextWith = realWith;
                text.text = realWith + "秒后自动刷新";
            }

            yield return null;
        }
        if (GetComponentInParent<PT_Web>())
        {
            GetComponentInParent<PT_Web>().ReLoad(true);
        }
        gameObject.SetActive(false);
        StopCoroutine(UptateIE());
    }
}
