// 替身：ILRuntime 中被 wxb_RefType_Binding 调用的部分（非 ILRuntime 源码，按本应用的调用写成）。
// 只有一个朴素的解释器栈：槽里记对象在托管列表 mStack 中的下标，运行时按登记的重定向调用 CLR 函数。
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.InteropServices;
using ILRuntime.CLR.Method;
using ILRuntime.Runtime.Intepreter;
using ILRuntime.Runtime.Stack;

namespace ILRuntime.Runtime.Stack
{
    /// <summary>
    /// ILRuntime's own ObjectTypes also has kinds for integers, floats, references and value types;
    /// here every slot is either Null or an index into mStack.
    /// </summary>
    enum ObjectTypes
    {
        Null,
        Object,
    }

    /// <summary>栈上一个槽。</summary>
    public struct StackObject
    {
        internal ObjectTypes ObjectType;
        internal int Value; // Object 时是 mStack 中的下标

        public static unsafe object ToObject(StackObject* esp, Enviorment.AppDomain appdomain, IList<object> mStack)
        {
            return esp->ObjectType == ObjectTypes.Object ? mStack[esp->Value] : null;
        }
    }
}

namespace ILRuntime.CLR.Method
{
    /// <summary>被调用的 CLR 函数。</summary>
    public class CLRMethod
    {
        internal CLRMethod()
        {
        }
    }
}

namespace ILRuntime.CLR.Utils
{
    public static class Extensions
    {
        /// <summary>栈上的值都已是 CLR 对象，无需转换，原样返回；类型不符由调用处的强制转换报错。</summary>
        public static object CheckCLRTypes(this Type type, object obj)
        {
            // ILRuntime converts values here, for example script instances to their CLR adaptor
            // and integers to enums. This stub leaves any mismatch to the caller's cast.
            return obj;
        }
    }
}

namespace ILRuntime.Runtime.Enviorment
{
    public unsafe delegate StackObject* CLRRedirectionDelegate(ILIntepreter intp, StackObject* esp, IList<object> mStack, CLRMethod method, bool isNewObj);

    /// <summary>包装脚本对象的 CLR 适配器。</summary>
    public interface CrossBindingAdaptorType
    {
        object ILInstance { get; }
    }

    /// <summary>登记 CLR 函数的重定向（生成的绑定在 Register 里登记）。</summary>
    public class AppDomain
    {
        Dictionary<MethodBase, CLRRedirectionDelegate> redirections = new Dictionary<MethodBase, CLRRedirectionDelegate>();

        public void RegisterCLRMethodRedirection(MethodBase mi, CLRRedirectionDelegate func)
        {
            if (mi == null) throw new ArgumentNullException("mi");
            redirections[mi] = func;
        }

        internal CLRRedirectionDelegate GetRedirection(MethodBase mi)
        {
            CLRRedirectionDelegate func;
            if (!redirections.TryGetValue(mi, out func)) throw new NotSupportedException("no redirection for " + mi.DeclaringType + "." + mi);
            return func;
        }
    }
}

namespace ILRuntime.Runtime.Intepreter
{
    /// <summary>
    /// 解释器栈：esp 指向下一个空槽。参数依次压栈（实例在最下），Call 调用登记的重定向，
    /// 重定向读出并释放参数槽，返回新的栈顶（有返回值时已压在原实例的槽上）。
    /// </summary>
    public unsafe class ILIntepreter
    {
        StackObject[] slots;
        StackObject* stackBase;
        StackObject* esp;
        List<object> mStack = new List<object>();

        public Enviorment.AppDomain AppDomain { get; private set; }

        public ILIntepreter(Enviorment.AppDomain domain, int size = 256)
        {
            AppDomain = domain;
            slots = GC.AllocateArray<StackObject>(size, true); // 钉住，指针一直有效
            stackBase = esp = (StackObject*)Marshal.UnsafeAddrOfPinnedArrayElement(slots, 0);
        }

        public static StackObject* Minus(StackObject* a, int b)
        {
            return a - b;
        }

        /// <summary>在 esp 处放入 obj，返回其上的下一个槽。isBox：值类型装箱存放（这里总是存为对象）。</summary>
        public static StackObject* PushObject(StackObject* esp, IList<object> mStack, object obj, bool isBox = false)
        {
            // isBox is ignored, so ints and other primitives also go into mStack. ILRuntime stores
            // primitive values directly in the slot.
            if (obj == null)
            {
                esp->ObjectType = ObjectTypes.Null;
                esp->Value = -1;
            }
            else
            {
                esp->ObjectType = ObjectTypes.Object;
                esp->Value = mStack.Count;
                mStack.Add(obj);
            }
            return esp + 1;
        }

        /// <summary>清空一个槽并放开它引用的对象。</summary>
        public void Free(StackObject* esp)
        {
            if (esp->ObjectType == ObjectTypes.Object)
            {
                if (esp->Value == mStack.Count - 1) mStack.RemoveAt(esp->Value);
                else mStack[esp->Value] = null;
            }
            esp->ObjectType = ObjectTypes.Null;
            esp->Value = -1;
        }

        /// <summary>压入一个实参（实例函数先压实例）。</summary>
        public void Push(object obj)
        {
            if (esp - stackBase >= slots.Length) throw new InvalidOperationException("stack overflow");
            esp = PushObject(esp, mStack, obj, true);
        }

        /// <summary>弹出栈顶（如调用的返回值）。</summary>
        public object Pop()
        {
            if (esp == stackBase) throw new InvalidOperationException("stack empty");
            esp--;
            object obj = StackObject.ToObject(esp, AppDomain, mStack);
            Free(esp);
            return obj;
        }

        /// <summary>用栈上的实参调用 method 的重定向。</summary>
        public void Call(MethodBase method)
        {
            Enviorment.CLRRedirectionDelegate func = AppDomain.GetRedirection(method);
            int argc = method.GetParameters().Length + (method.IsStatic ? 0 : 1);
            if (esp - stackBase < argc) throw new InvalidOperationException("stack underflow: " + method + " needs " + argc);
            esp = func(this, esp, mStack, new CLRMethod(), false);
        }
    }
}
