using System;
using System.Collections;
using UnityEngine;

public class SoundManager : MonoBehaviour {
    private AudioSource audioManger;

    /// <summary>
    /// Reuses an AudioSource already on the object or adds one, and keeps it quiet until PlaySound
    /// runs.
    /// </summary>
    private void Awake() {
        audioManger = gameObject.GetComponent<AudioSource>();
        if (audioManger == null) {
            audioManger = gameObject.AddComponent<AudioSource>();
        }
        audioManger.mute = false;
        audioManger.loop = false;
        audioManger.playOnAwake = false;
        if (audioManger.isPlaying) {
            audioManger.Stop();
        }
    }

    public void PlaySound(string fullpath, Action action = null) {
        CloseAllSoune();
        StartCoroutine(LoadAudioClips(fullpath, action));
    }

    private IEnumerator WateForEnd(Action action) {
        bool flag = true;
        while (flag) {
            flag = audioManger.isPlaying;
            yield return new WaitForSeconds(0.3f);
        }

        action();
    }

    private void CloseAllSoune() {
        // Also cancels a pending load or end-wait from an earlier call, so that call's callback
        // never fires.
        StopAllCoroutines();
        audioManger.Stop();
        audioManger.clip = null;
    }

    private IEnumerator LoadAudioClips(string fullpath, Action action) {
        var www = new WWW("file://" + fullpath);
        yield return www;
        audioManger.clip = www.GetAudioClip();
        audioManger.Play();
        if (action != null) {
            StartCoroutine(WateForEnd(action));
        }
    }
}
