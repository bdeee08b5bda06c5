// 替身：wxb 热更新框架的 IResLoad、L、三个特性、Hotfix 与 RefType（非 wxb 源码，按本应用与 001_hot 的调用写成）
using System;
using System.IO;
using System.Reflection;
using System.Threading.Tasks;
using UnityEngine;

namespace wxb
{
    /// <summary>
    /// 热更 DLL 的读取方（应用里是 XILResLoad）。path 相对 persistentDataPath，如 "Data/hot.dll"。
    /// </summary>
    public interface IResLoad
    {
        Task<Stream> GetStream(string path);
    }

    public static class L
    {
        public static void LogException(Exception e)
        {
            Debug.LogException(e);
        }
    }

    /// <summary>热更类：hotMgr 在接入后调它的静态 Init（有的话），程序退出时调 Release。</summary>
    [AttributeUsage(AttributeTargets.Class)]
    public class AutoInitAndReleaseAttribute : Attribute
    {
    }

    /// <summary>热更类替换的原类型。</summary>
    [AttributeUsage(AttributeTargets.Class)]
    public class ReplaceTypeAttribute : Attribute
    {
        public Type type;

        public ReplaceTypeAttribute(Type type)
        {
            this.type = type;
        }
    }

    /// <summary>替换原类型同名函数的热更函数：静态，原函数是实例函数时第一个参数是实例。</summary>
    [AttributeUsage(AttributeTargets.Method)]
    public class ReplaceFunctionAttribute : Attribute
    {
    }

    /// <summary>
    /// 原函数的句柄，热更类的 static Hotfix __Hotfix_X 字段由 hotMgr 填上。
    /// </summary>
    public class Hotfix
    {
        MethodInfo method;
        FieldInfo bridge; // 原类型被注入的 IL.DelegateBridge 字段，没有则为 null

        internal Hotfix(MethodInfo method, FieldInfo bridge)
        {
            this.method = method;
            this.bridge = bridge;
        }

        /// <summary>调原函数；obj 是实例（静态函数时不用），param 是它的参数。</summary>
        public object Invoke(object obj, params object[] param)
        {
            // 调用期间摘下桥，原函数里的注入代码就不会绕回热更函数
            object saved = bridge?.GetValue(null);
            bridge?.SetValue(null, null);
            try
            {
                return method.Invoke(obj, BindingFlags.DoNotWrapExceptions, null, param, null);
            }
            finally
            {
                bridge?.SetValue(null, saved);
            }
        }
    }

    /// <summary>
    /// 用反射读写一个对象（或一个类型的静态成员）的字段、属性和函数，私有的和基类的也算。
    /// Get 找不到就抛异常，Try 找不到返回 null 或什么也不做。
    /// </summary>
    public class RefType
    {
        Type type;
        object instance;
        BindingFlags flags = BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Static | BindingFlags.DeclaredOnly;

        public RefType(object instance)
        {
            this.instance = instance;
            type = instance.GetType();
            flags |= BindingFlags.Instance;
        }

        /// <summary>只看 type 的静态成员。</summary>
        public RefType(Type type)
        {
            this.type = type;
        }

        public object GetField(string name)
        {
            FieldInfo f = Find((t) => t.GetField(name, flags));
            if (f == null) throw new MissingFieldException(type.FullName, name);
            return f.GetValue(instance);
        }

        public object TryGetField(string name)
        {
            return Find((t) => t.GetField(name, flags))?.GetValue(instance);
        }

        public object GetProperty(string name)
        {
            PropertyInfo p = Find((t) => t.GetProperty(name, flags));
            if (p == null) throw new MissingMemberException(type.FullName, name);
            return p.GetValue(instance);
        }

        public object TryGetProperty(string name)
        {
            return Find((t) => t.GetProperty(name, flags))?.GetValue(instance);
        }

        // ILRuntime 的绑定（wxb_RefType_Binding）按这些重载逐一登记
        public void TryInvokeMethod(string name, object p1, object p2, object p3) { TryCall(name, p1, p2, p3); }
        public void TryInvokeMethod(string name, object p1, object p2, object p3, object p4) { TryCall(name, p1, p2, p3, p4); }
        public void TryInvokeMethod(string name, object p1, object p2, object p3, object p4, object p5) { TryCall(name, p1, p2, p3, p4, p5); }
        public void TryInvokeMethod(string name, object p1, object p2, object p3, object p4, object p5, object p6) { TryCall(name, p1, p2, p3, p4, p5, p6); }
        public void TryInvokeMethod(string name, object p1, object p2, object p3, object p4, object p5, object p6, object p7) { TryCall(name, p1, p2, p3, p4, p5, p6, p7); }
        public void TryInvokeMethod(string name, object p1, object p2, object p3, object p4, object p5, object p6, object p7, object p8) { TryCall(name, p1, p2, p3, p4, p5, p6, p7, p8); }
        public void TryInvokeMethod(string name, object p1, object p2, object p3, object p4, object p5, object p6, object p7, object p8, object p9) { TryCall(name, p1, p2, p3, p4, p5, p6, p7, p8, p9); }
        public void TryInvokeMethod(string name, object p1, object p2, object p3, object p4, object p5, object p6, object p7, object p8, object p9, object p10) { TryCall(name, p1, p2, p3, p4, p5, p6, p7, p8, p9, p10); }
        public object TryInvokeMethodReturn(string name) { return TryCall(name); }
        public object TryInvokeMethodReturn(string name, object p1) { return TryCall(name, p1); }

        /// <summary>按名字和实参找函数（参数个数相同、类型可接收），找到就调，返回它的结果。</summary>
        object TryCall(string name, params object[] args)
        {
            MethodInfo m = Find((t) => Array.Find(t.GetMethods(flags), (mi) => mi.Name == name && Accepts(mi, args)));
            return m?.Invoke(instance, BindingFlags.DoNotWrapExceptions, null, args, null);
        }

        bool Accepts(MethodInfo m, object[] args)
        {
            ParameterInfo[] ps = m.GetParameters();
            if (ps.Length != args.Length) return false;
            for (int i = 0; i < ps.Length; i++)
            {
                Type pt = ps[i].ParameterType;
                if (args[i] == null ? pt.IsValueType && Nullable.GetUnderlyingType(pt) == null : !pt.IsInstanceOfType(args[i])) return false;
            }
            return true;
        }

        // 从本类型往基类找，基类的私有成员也能找到
        T Find<T>(Func<Type, T> get) where T : MemberInfo
        {
            for (Type t = type; t != null; t = t.BaseType)
            {
                T member = get(t);
                if (member != null) return member;
            }
            return null;
        }
    }
}
