/*
 * Shows or hides the assigned 2D camera object through a singleton.
 */
using UnityEngine;

public class CameraMgr : X_SingletonMonoBehaviour<CameraMgr> {
    [SerializeField]
    GameObject camera2D;

    public void SetCamera2D(bool b) {
        if (camera2D) {
            camera2D.SetActive(b);
        }
    }
}
