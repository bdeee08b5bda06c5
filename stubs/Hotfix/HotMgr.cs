// 替身：wxb 的 hotMgr（非 wxb 源码，按本应用的调用写成）。不解释 IL：热更 DLL 直接由 .NET 载入
using System;
using System.IO;
using System.Reflection;
using UnityEngine;

namespace wxb
{
    public static class hotMgr
    {
        /// <summary>BundleUpdate 把服务器 res/dll_android/ 下的脚本存进 persistentDataPath/Data/。</summary>
        public const string DllPath = "Data/hot.dll";

        const BindingFlags All = BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Static | BindingFlags.Instance | BindingFlags.DeclaredOnly;

        /// <summary>
        /// 向 resLoad 要热更 DLL，载入后接入每个 [ReplaceType] 类，再调 [AutoInitAndRelease] 类的 Init。
        /// 读取是异步的，Init 立即返回。
        /// </summary>
        public static async void Init(IResLoad resLoad)
        {
            try
            {
                Stream stream = await resLoad.GetStream(DllPath);
                if (stream == null)
                {
                    Debug.LogError("hotMgr: " + DllPath + " not found");
                    return;
                }
                MemoryStream bytes = new MemoryStream();
                using (stream) stream.CopyTo(bytes);
                Type[] types = Assembly.Load(bytes.ToArray()).GetTypes();
                foreach (Type t in types)
                {
                    ReplaceTypeAttribute replace = t.GetCustomAttribute<ReplaceTypeAttribute>();
                    if (replace != null) Join(t, replace.type);
                }
                foreach (Type t in types)
                {
                    if (!t.IsDefined(typeof(AutoInitAndReleaseAttribute))) continue;
                    t.GetMethod("Init", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Static, Type.EmptyTypes)?.Invoke(null, null);
                    MethodInfo release = t.GetMethod("Release", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Static, Type.EmptyTypes);
                    if (release != null) Application.quitting += () => release.Invoke(null, null);
                }
            }
            catch (Exception e)
            {
                L.LogException(e);
            }
        }

        /// <summary>
        /// hot 的 static Hotfix __Hotfix_Y 字段指向 target 的原函数 Y；
        /// target 被注入的 IL.DelegateBridge __Hotfix_Y 字段指向 hot 的 [ReplaceFunction] Y。
        /// </summary>
        static void Join(Type hot, Type target)
        {
            foreach (MethodInfo m in hot.GetMethods(All))
            {
                if (!m.IsDefined(typeof(ReplaceFunctionAttribute))) continue;
                FieldInfo bridge = Bridge(target, m.Name);
                if (bridge != null) bridge.SetValue(null, new IL.DelegateBridge(m));
            }
            foreach (FieldInfo f in hot.GetFields(BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Static))
            {
                if (f.FieldType != typeof(Hotfix) || !f.Name.StartsWith("__Hotfix_")) continue;
                string name = f.Name.Substring("__Hotfix_".Length);
                MethodInfo hotFunc = Array.Find(hot.GetMethods(All), (m) => m.Name == name && m.IsDefined(typeof(ReplaceFunctionAttribute)));
                // 重载时取参数个数对得上的（实例函数的热更版多一个实例参数）
                MethodInfo original = Array.Find(target.GetMethods(All), (m) => m.Name == name
                    && (hotFunc == null || hotFunc.GetParameters().Length == m.GetParameters().Length + (m.IsStatic ? 0 : 1)));
                if (original == null)
                {
                    Debug.LogError("hotMgr: " + target.FullName + "." + name + " not found for " + hot.FullName);
                    continue;
                }
                f.SetValue(null, new Hotfix(original, Bridge(target, name)));
            }
        }

        static FieldInfo Bridge(Type target, string name)
        {
            FieldInfo f = target.GetField("__Hotfix_" + name, BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Static);
            return f != null && f.FieldType == typeof(IL.DelegateBridge) ? f : null;
        }
    }
}
