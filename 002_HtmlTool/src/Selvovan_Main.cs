/*
 * A startup step that locks the screen to portrait exclusive fullscreen, logs once and always
 * reports success from Load.
 */
using UnityEngine;

public class Selvovan_Main : X_MainLoadI
{
	void Start ()
    {
    }

    void Update ()
    {
	}

    public override bool Load()
    {
        UnityEngine.Screen.orientation = ScreenOrientation.Portrait;
        UnityEngine.Screen.fullScreen = true;
        UnityEngine.Screen.fullScreenMode = FullScreenMode.ExclusiveFullScreen;
        UnityEngine.Debug.Log("Selvovan_Main Load!");
        return true;
    }



}
