/*
 * A MonoBehaviour with empty lifecycle hooks and a coroutine that, once started, logs through
 * GUIConsole every second without end.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class ScreenAutoRotate : MonoBehaviour
{
	private void Awake()
	{
	}

	void Start ()
	{
	}

    IEnumerator starsdd()
    {
        while (true)
        {
            yield return new WaitForSeconds(1f);
            GUIConsole.Instance.HandleLog("in", "i", LogType.Log);
        }
    }
}
