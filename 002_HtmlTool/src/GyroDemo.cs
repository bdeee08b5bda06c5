/*
 * Drives an AR camera from the device gyroscope while switched on by OpenClose. OpenClose(true)
 * saves the camera's local pose, enables the gyro, resets the accumulated yaw and tilts the parent
 * to (90,90,0). OpenClose(false) restores both and resets the plane rotation. Update runs Gyro
 * each frame only while open, and Gyro relies on the gyro that OpenClose(true) assigns.
 */
using UnityEngine;

public class GyroDemo : MonoBehaviour
{
    public Transform arCamP;
    public Camera arCam;

    private bool isOpenGyro;
    private Gyroscope gyro;
    private Quaternion quatMult;
    private Quaternion quatMap;
    private float speed = 0.4f;
    private float mixSpeed = 5.8f;
    private bool isLock;
    private float camYs;
    ArTrans arCam_b = new ArTrans(Vector3.zero, Quaternion.identity);

    protected void Start()
    {
        // A quaternion of (0,0,1,0) is a 180° turn about Z, applied after the gyro attitude.
        quatMult = new Quaternion(0, 0, 1, 0);
    }

    void OnEnable()
    {
        SingletonMonoBehaviour<ARPlaneMgrX>.Instance.SetPlaneObjPos(new Vector3(0, -0.8f, 1.2f));
    }

    void OnDisable()
    {
        SingletonMonoBehaviour<ARPlaneMgrX>.Instance.SetPlaneObjPos(new Vector3(0, -0.8f, 2.4f));
    }

    public void OpenClose(bool b)
    {
        if (b)
        {
            // The pose is saved before any change so that closing can put it back.
            arCam_b.pos = arCam.transform.localPosition;
            arCam_b.rot = arCam.transform.localRotation;

            isLock = false;
            if (gyro == null)
                gyro = Input.gyro;
            gyro.enabled = true;
            camYs = 0f;
            arCamP.localEulerAngles = new Vector3(90, 90, 0);
        }
        else
        {
            if (gyro != null) gyro.enabled = false;
            arCamP.localRotation = Quaternion.identity;
            arCam.transform.localPosition = arCam_b.pos;
            arCam.transform.localRotation = arCam_b.rot;
            SingletonMonoBehaviour<ARPlaneMgrX>.Instance.SetPlaneObjRot(Vector3.zero);
        }
        isOpenGyro = b;
    }

    protected void Update()
    {
        if (isOpenGyro)
        {
            Gyro();
        }
    }

    protected void Gyro()
    {
        quatMap = new Quaternion(gyro.attitude.x, gyro.attitude.y, gyro.attitude.z, gyro.attitude.w);
        Quaternion tmpQuat = quatMap * quatMult;
        // Yaw is summed from the unbiased Y rate every frame, with no deltaTime.
        camYs += -mixSpeed * gyro.rotationRateUnbiased.y;
        // A factor of 0.4 moves the rotation 40% toward the gyro target each frame.
        arCam.transform.localRotation = Quaternion.Slerp(arCam.transform.localRotation, tmpQuat, speed);
        // The world yaw is replaced by camYs, while pitch and roll stay from the slerp.
        arCam.transform.eulerAngles = new Vector3(arCam.transform.eulerAngles.x, camYs, arCam.transform.eulerAngles.z);
    }
}
