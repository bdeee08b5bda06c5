/*
 * DebugApp appends each string to a UI Text, separated by two spaces. Debugger forwards log,
 * warning and error messages to Unity's Debug class only while the static EnableLog is true.
 * EnableLog starts false, so every message, errors included, is dropped until a caller sets it.
 */
using UnityEngine;
using System;
using System.Diagnostics;
using UnityEngine.UI;

public class DebugApp : MonoBehaviour
{
    public Text text;
    void Start()
    {
    }
    public void Set(string s)
    {
        text.text += s + "  ";
    }
}
public class Debugger
{
    public static bool EnableLog;

    #region log

    public static void Log(object message)
    {
        Log(message, null);
    }

    public static void Log(object message, UnityEngine.Object context)
    {
        if (EnableLog)
            UnityEngine.Debug.Log(message, context);
    }
    public static void LogError(object message)
    {
        LogError(message, null);
    }

    public static void LogError(object message, UnityEngine.Object context)
    {
        if (EnableLog)
            UnityEngine.Debug.LogError(message, context);
    }
    public static void LogWarning(object message)
    {
        LogWarning(message, null);
    }

    public static void LogWarning(object message, UnityEngine.Object context)
    {
        if (EnableLog)
            UnityEngine.Debug.LogWarning(message, context);
    }
    #endregion
}
