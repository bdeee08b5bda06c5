/*
 * Sends each message to the Unity console at a level matching its LogType, through one shared
 * instance.
 */
using UnityEngine;

/// <summary>
/// 应用内日志台：按日志类型输出（参数同 Application.logMessageReceived，可在子线程调用）
/// </summary>
public class GUIConsole
{
    static readonly GUIConsole instance = new GUIConsole();
    public static GUIConsole Instance => instance;

    public void HandleLog(string message, string stackTrace, LogType type)
    {
        switch (type)
        {
            // Error and Exception both go out as errors; Assert and Log fall through to the plain
            // default log.
            case LogType.Error:
            case LogType.Exception:
                Debug.LogError(message);
                break;
            case LogType.Warning:
                Debug.LogWarning(message);
                break;
            default:
                Debug.Log(message);
                break;
        }
    }
}
