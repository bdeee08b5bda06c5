// 替身：Unity 的 AndroidJavaObject / AndroidJavaClass（非 Unity 源码，按本应用的调用写成）。
// 只回答本应用的 Java 桥 com.zaltevan.androidcall.MyCall 及其取到的几个系统对象，答案是固定值或设置，不模拟设备。
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class AndroidJavaException : Exception
    {
        internal AndroidJavaException(string message) : base(message)
        {
        }
    }

    public class AndroidJavaObject
    {
        const string MyCall = "com.zaltevan.androidcall.MyCall";
        const string Activity = "android.app.Activity";
        const string Telephony = "android.telephony.TelephonyManager";
        const string PackageManager = "android.content.pm.PackageManager";
        const string PackageInfo = "android.content.pm.PackageInfo";
        const string Signature = "android.content.pm.Signature";

        /// <summary>宿主接口：InstallNewApp 被要求安装的 apk 路径，按调用顺序</summary>
        public static readonly List<string> Installed = new List<string>();

        /// <summary>宿主接口：InstallNewApp 的回答</summary>
        public static string InstallReply = "true";

        /// <summary>宿主接口：getAndroidSdk 的回答</summary>
        public static int Sdk = 29;

        /// <summary>宿主接口：应用签名的 hashCode，来自环境变量 UNITY_STUB_APP_HASH（默认 0）</summary>
        public static int AppHash = int.TryParse(Environment.GetEnvironmentVariable("UNITY_STUB_APP_HASH"), out int h) ? h : 0;

        /// <summary>宿主接口：getPackageName 的回答</summary>
        public static string PackageName = "com.zaltevan.htmltool";

        readonly string m_Class;

        /// <summary>
        /// Only records the class name and ignores constructor arguments; Unity's constructor
        /// creates the Java object through JNI and fails if the class cannot be found.
        /// </summary>
        public AndroidJavaObject(string className, params object[] args)
        {
            m_Class = className;
        }

        public void Call(string methodName, params object[] args)
        {
            Answer(methodName, args);
        }

        public ReturnType Call<ReturnType>(string methodName, params object[] args)
        {
            return (ReturnType)Answer(methodName, args);
        }

        public ReturnType CallStatic<ReturnType>(string methodName, params object[] args)
        {
            return (ReturnType)Answer(methodName, args);
        }

        public FieldType Get<FieldType>(string fieldName)
        {
            return (FieldType)Answer(fieldName, null);
        }

        public FieldType GetStatic<FieldType>(string fieldName)
        {
            return (FieldType)Answer(fieldName, null);
        }

        object Answer(string name, object[] args)
        {
            // Methods and fields share one lookup by class and name, and arguments are ignored
            // except InstallNewApp's first; every other pair throws, where Unity would call into
            // the real Java class.
            switch (m_Class + "." + name)
            {
                case MyCall + ".GetInstance":
                    return new AndroidJavaObject(MyCall);
                case MyCall + ".getCurrActivity":
                    return new AndroidJavaObject(Activity);
                case MyCall + ".getAndroidSdk":
                    return Sdk;
                case MyCall + ".getStatusBarHeight":
                    return 0;
                case MyCall + ".SetFullScreen":
                    return null;
                case MyCall + ".InstallNewApp":
                    Installed.Add((string)args[0]);
                    return InstallReply;
                case Activity + ".getSystemService":
                    return new AndroidJavaObject(Telephony);
                case Activity + ".getPackageName":
                    return PackageName;
                case Activity + ".getPackageManager":
                    return new AndroidJavaObject(PackageManager);
                case Telephony + ".getImei":
                case Telephony + ".getMeid":
                    // Android 10 起普通应用读不到设备号
                    throw new AndroidJavaException("java.lang.SecurityException: " + name);
                case PackageManager + ".GET_SIGNATURES":
                    return 64;
                case PackageManager + ".getPackageInfo":
                    return new AndroidJavaObject(PackageInfo);
                case PackageInfo + ".signatures":
                    return new[] { new AndroidJavaObject(Signature) };
                case Signature + ".hashCode":
                    return AppHash;
            }
            throw new AndroidJavaException("java.lang.NoSuchMethodError: " + m_Class + "." + name);
        }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) : base(className)
        {
        }
    }
}
