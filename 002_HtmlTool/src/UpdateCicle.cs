/*
 * Spins an image as a loading indicator while the component is enabled, and passes a button click
 * on to a callback set through SetSure. Enabling hooks the click and starts a per-frame coroutine;
 * disabling stops that coroutine and clears the button's listeners.
 */
using System;
using System.Collections;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public class UpdateCicle : MonoBehaviour
{
    public Image image;
    public Button sureB;
    public bool loading = true;
    bool rotating;
    Action action;
    Coroutine loadingRoutine;

    private void OnEnable()
    {
        if (sureB != null)
        {
            // The delegate reads action when clicked, so SetSure can be called before or after
            // enabling.
            sureB.onClick.AddListener(delegate ()
            {
                action?.Invoke();
            });
        }

        rotating = true;
        loadingRoutine = StartCoroutine(LoadingIE());
    }

    private void OnDisable()
    {
        rotating = false;
        if (loadingRoutine != null)
        {
            StopCoroutine(loadingRoutine);
            loadingRoutine = null;
        }

        if (sureB != null)
        {
            sureB.onClick.RemoveAllListeners();
        }
    }

    public void SetSure(Action _action)
    {
        action = _action;
    }

    IEnumerator LoadingIE()
    {
        if (rotating)
        {
            while (true)
            {
                if (!rotating)
                    rotating = true;

                if (loading && image)
                {
                    // Subtracting 2 degrees about z each frame turns the image clockwise, at a
                    // speed that depends on frame rate.
                    image.transform.localRotation = Quaternion.Euler(image.transform.localRotation.eulerAngles - Vector3.forward * 2);
                }

                yield return null;
            }
        }
    }
}
