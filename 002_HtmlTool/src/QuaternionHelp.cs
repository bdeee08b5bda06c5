/*
 * Builds an axis-angle quaternion from half the angle in radians, e.g. 90 degrees about (1, 0, 0)
 * gives (0.707, 0, 0, 0.707); a unit-length axis keeps the result normalized.
 */
using UnityEngine;

public class QuaternionHelp
{
    public static Quaternion RoundXaxis(float degree, Vector3 Axis)
    {
        Quaternion q = new Quaternion();
        float radOld = degree / (float)2 * 0.01745329251f;
        float cosValue = Mathf.Cos(radOld);
        float sinValue = Mathf.Sin(radOld);
        q.Set(Axis.x * sinValue, Axis.y * sinValue, Axis.z * sinValue, cosValue);
        Debugger.Log(q);
        return q;
    }
}
