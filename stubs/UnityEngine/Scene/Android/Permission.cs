// 替身：Unity 的 UnityEngine.Android.Permission（非 Unity 源码，按本应用的调用写成）。
// 已授权的权限来自环境变量 UNITY_STUB_PERMISSIONS（逗号分隔的全名；未设则全部已授权）。
using System;
using System.Collections.Generic;

namespace UnityEngine.Android
{
    public struct Permission
    {
        public const string Camera = "android.permission.CAMERA";
        public const string ExternalStorageRead = "android.permission.READ_EXTERNAL_STORAGE";
        public const string ExternalStorageWrite = "android.permission.WRITE_EXTERNAL_STORAGE";

        /// <summary>宿主接口：已授权的权限；null 表示全部已授权。测试可直接改</summary>
        public static HashSet<string> Granted = ReadGranted();

        /// <summary>宿主接口：申请时用户是否点“允许”（默认允许）</summary>
        public static bool GrantOnRequest = true;

        static HashSet<string> ReadGranted()
        {
            string s = Environment.GetEnvironmentVariable("UNITY_STUB_PERMISSIONS");
            if (s == null)
                return null;
            return new HashSet<string>(s.Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries | StringSplitOptions.TrimEntries));
        }

        public static bool HasUserAuthorizedPermission(string permission)
        {
            return Granted == null || Granted.Contains(permission);
        }

        public static void RequestUserPermission(string permission)
        {
            // Grants at once without a dialog; Unity shows the system prompt, and the user's
            // answer arrives later.
            if (GrantOnRequest && Granted != null)
                Granted.Add(permission);
        }
    }
}
