/*
 * Checks and requests Android runtime permissions. It handles the storage read/write pair on its
 * own, or that pair plus the camera, with the camera request scheduled after a delay.
 */
using UnityEngine;
using UnityEngine.Android;

/// <summary>
/// 安卓权限：启动时要存储权限（数据缓存、截图保存），进 AR 前要相机权限
/// </summary>
public class PermissionMgr : X_SingletonMonoBehaviour<PermissionMgr>
{
    static readonly string[] dataPermissions = { Permission.ExternalStorageRead, Permission.ExternalStorageWrite };

    /// <summary>
    /// 存储权限是否都已授权
    /// </summary>
    public bool Check()
    {
        // Returns false at the first permission that has not been granted.
        foreach (var p in dataPermissions)
        {
            if (!Permission.HasUserAuthorizedPermission(p))
            {
                return false;
            }
        }
        return true;
    }

    /// <summary>
    /// 申请还没授权的存储权限
    /// </summary>
    public void SetPermission()
    {
        foreach (var p in dataPermissions)
        {
            if (!Permission.HasUserAuthorizedPermission(p))
            {
                // Only missing permissions are requested; the user's answer arrives later, so a
                // Check right after this may still be false.
                Permission.RequestUserPermission(p);
            }
        }
    }

    /// <summary>
    /// 存储与相机权限是否都已授权（AR 要用）
    /// </summary>
    public bool CheckCamera()
    {
        return Check() && Permission.HasUserAuthorizedPermission(Permission.Camera);
    }

    /// <summary>
    /// delay 秒后申请还没授权的存储与相机权限
    /// </summary>
    public void SetPermissionCamera(float delay)
    {
        // Invoke looks the method up by its name string, so renaming RequestCamera silently stops
        // the delayed request, with no compile error.
        Invoke("RequestCamera", delay);
    }

    void RequestCamera()
    {
        // Asks for any missing storage permission first and then the camera, which matches the two
        // conditions CheckCamera tests.
        SetPermission();
        if (!Permission.HasUserAuthorizedPermission(Permission.Camera))
        {
            Permission.RequestUserPermission(Permission.Camera);
        }
    }
}
