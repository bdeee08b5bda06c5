// 替身：wxb 注入代码所调的 IL.DelegateBridge（非 wxb 源码，按本应用的调用写成）
using System.Reflection;

namespace IL
{
    /// <summary>
    /// 原类型的 static DelegateBridge __Hotfix_X 字段不为 null 时，注入代码改调这里，
    /// 这里再调热更 DLL 里的 [ReplaceFunction] 函数（静态；原函数是实例函数时第一个参数是实例）。
    /// </summary>
    public class DelegateBridge
    {
        MethodInfo method;

        internal DelegateBridge(MethodInfo method)
        {
            this.method = method;
        }

        object Call(params object[] args)
        {
            return method.Invoke(null, BindingFlags.DoNotWrapExceptions, null, args, null);
        }

        public void __Gen_Delegate_Imp10(object p0) { Call(p0); }
        public bool __Gen_Delegate_Imp20(object p0) { return (bool)Call(p0); }
        public void __Gen_Delegate_Imp21(object p0, string p1) { Call(p0, p1); }
        public void __Gen_Delegate_Imp22(object p0, bool p1) { Call(p0, p1); }
        public string __Gen_Delegate_Imp23(object p0) { return (string)Call(p0); }
        public void __Gen_Delegate_Imp49(object p0, int p1) { Call(p0, p1); }
        public void __Gen_Delegate_Imp56(object p0, float p1) { Call(p0, p1); }
        public int __Gen_Delegate_Imp60(object p0) { return (int)Call(p0); }
        // 返回应用里的 shjarticlet：本程序集看不到那个类型，用 dynamic 交给调用处转换
        public dynamic __Gen_Delegate_Imp188(object p0) { return Call(p0); }
    }
}
