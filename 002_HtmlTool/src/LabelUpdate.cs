using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class LabelUpdate : MonoBehaviour
{
    public bool playOnEnable = true;

    /// <summary>字符列表</summary>
    public List<string> strs = new List<string>();

    /// <summary>字符切换间隔</summary>
    public float spacingTime = 0.2f;

    /// <summary>文本控件</summary>
    public Text text;

    private bool isPlaying;

    /// <summary>最近一次开始的循环，旧的循环见到不同就停下</summary>
    private int playId;

    private void OnEnable()
    {
        if (playOnEnable)
        {
            Play();
        }
    }

    private void OnDisable()
    {
        isPlaying = false;
        StopCoroutine(PlayIE());
    }

    public async void Play()
    {
        // Cycling needs at least two strings and a text target; otherwise nothing starts.
        if (strs.Count > 1 && text != null)
            await PlayIE();
    }

    public void End()
    {
        isPlaying = false;
    }

    private IEnumerator PlayIE()
    {
        int id = ++playId;
        isPlaying = true;
        // End or disabling clears the flag, but the loop only sees it after the current pass
        // through the list finishes; a newer Play stops this loop at its next string.
        while (isPlaying && id == playId)
        {
            for (int i = 0; i < strs.Count && id == playId; i++)
            {
                text.text = strs[i];
                // Interval is clamped to a floor of 0.04 seconds, so zero or negative spacing
                // still waits.
                yield return new WaitForSeconds(spacingTime > 0.04f ? spacingTime : 0.04f);
            }
            // Waits one extra frame after each full pass through the list.
            yield return null;
        }
        StopCoroutine(PlayIE());
    }

    private void OnDestroy()
    {
        StopCoroutine(PlayIE());
    }
}
