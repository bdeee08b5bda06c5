/*
 * While enabled and given a camera transform, copies the camera's local Y angle onto this object's
 * local rotation every frame, keeping its own X and Z, but only while ARMgr reports AR active.
 */
using System.Collections;
using UnityEngine;

public class LightRot : MonoBehaviour
{
    public Transform cam;
    bool enabled;
    Coroutine rotCoroutine;

    void OnEnable()
    {
        if (cam)
            rotCoroutine = StartCoroutine(RotIE());
    }

    void OnDisable()
    {
        if (cam && rotCoroutine != null)
            StopCoroutine(rotCoroutine);
    }

    private IEnumerator RotIE()
    {
        while (true)
        {
            if(ARMgr.Instance.isArTrue) {
                var euler = transform.localRotation.eulerAngles;
                euler.y = cam.localRotation.eulerAngles.y;
                transform.localRotation = Quaternion.Euler(euler);
            }
            yield return 0;
        }

    }
}
