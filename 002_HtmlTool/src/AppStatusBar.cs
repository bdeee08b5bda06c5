/*
 * Applies the inspector's status bar state, color and visibility flag to AndroidStatusBar on
 * Android, and can restore the values it held at Awake.
 */
using UnityEngine;
/// <summary>
/// 安卓状态栏控制
/// </summary>
public class AppStatusBar : X_SingletonMonoBehaviour<AppStatusBar> {
    [Tooltip("状态栏样式")]
    public AndroidStatusBar.States states = AndroidStatusBar.States.Visible;
    public Color windowColor = Color.clear;
    [Tooltip("状态栏是否显示状态及通知")]
    public bool statusBar = false;
    AndroidStatusBar.States startSt = AndroidStatusBar.States.Visible;
    Color startC = Color.clear;
    bool startSh = false;
    // Start is called before the first frame update
    void Start() {

    }
    public override void Awake() {
        base.Awake();
        Set(states);
        // The snapshot is taken after applying, so ToStart restores exactly these values even if
        // the fields change later.
        startSt = states; startC = windowColor;
        startSh = statusBar;
    }
    public void ToStart() {
        states = startSt;
        windowColor = startC;
        statusBar = startSh;
        Set(states);
    }
    public void Set(AndroidStatusBar.States _states) {
        if (Application.platform == RuntimePlatform.Android) {
            // The bar is undimmed only when the state is not Hidden and statusBar is true; for
            // example, Visible with statusBar false gives dimmed true and Screen.fullScreen false.
            if (_states != AndroidStatusBar.States.Hidden && statusBar)
                AndroidStatusBar.dimmed = false;
            else
                AndroidStatusBar.dimmed = true;
            AndroidStatusBar.statusBarState = _states;
            AndroidStatusBar.statusBarColor = windowColor.ColorToUint();
            Screen.fullScreen = !AndroidStatusBar.dimmed;
        }
    }
}
