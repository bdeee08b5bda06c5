/*
 * Connects the interpreter to the CLR type wxb.RefType by replacing script calls to its
 * TryInvokeMethod and TryInvokeMethodReturn overloads with handlers that work directly on the
 * interpreter's evaluation stack. Register finds each overload by reflection, deriving its
 * parameter list from the handler's position in an array, and registers the pair with the
 * AppDomain. Every handler reads its arguments from the top of the stack down, last parameter
 * first, converting and freeing each slot, then reads the instance from the deepest slot and makes
 * the real call. The void handlers return the instance slot as the new stack top, while the two
 * returning handlers push their result into that slot.
 */
using System;
using System.Collections.Generic;
using ILRuntime.CLR.Method;
using ILRuntime.Runtime.Enviorment;
using ILRuntime.Runtime.Intepreter;
using ILRuntime.Runtime.Stack;
using ILRuntime.CLR.Utils;

namespace ILRuntime.Runtime.Generated
{
    unsafe partial class wxb_RefType_Binding
    {
        /// <summary>Registers each binding as the redirection of the RefType overload with its argument count.</summary>
        public static void Register(ILRuntime.Runtime.Enviorment.AppDomain app)
        {
            // The order of this array is what the loop below relies on. Indexes 0 to 7 must be the
            // void overloads with 3 to 10 object arguments in rising count, and indexes 8 and 9
            // the returning overloads with 0 and 1 object arguments. Moving or inserting an entry
            // without changing the length formula would attach a handler to an overload whose
            // stack layout it does not read.
            CLRRedirectionDelegate[] invoke = { TryInvokeMethod_39, TryInvokeMethod_40, TryInvokeMethod_41, TryInvokeMethod_42, TryInvokeMethod_43, TryInvokeMethod_44, TryInvokeMethod_45, TryInvokeMethod_46, TryInvokeMethodReturn_47, TryInvokeMethodReturn_48 };
            for (int i = 0; i < invoke.Length; i++)
            {
                // TryInvokeMethod takes the name and 3..10 objects; TryInvokeMethodReturn the name and 0..1.
                Type[] args = new Type[i < 8 ? i + 4 : i - 7];
                // Position 0 is always string and every later position is object, so only
                // overloads declared exactly as (string, object, ...) match. With the length
                // formula above, i = 0 builds {string, object, object, object}, i = 7 builds 11
                // types, i = 8 builds {string} and i = 9 builds {string, object}.
                for (int j = 0; j < args.Length; j++) args[j] = j == 0 ? typeof(string) : typeof(object);
                // GetMethod matches by name and exact parameter types and yields null when no such
                // public overload exists. The MethodInfo it finds becomes the key under which the
                // interpreter looks up invoke[i] when script code calls that overload.
                app.RegisterCLRMethodRedirection(typeof(global::wxb.RefType).GetMethod(i < 8 ? "TryInvokeMethod" : "TryInvokeMethodReturn", args), invoke[i]);
            }
        }

        /// <summary>
        /// Handles the overload taking talkWords and three objects, so the caller has pushed five
        /// slots. The instance is at esp-5 and talkWords at esp-4, followed by base, id and args
        /// from esp-3 up to esp-1.
        /// </summary>
        static StackObject* TryInvokeMethod_39(ILIntepreter __intp, StackObject* __esp, IList<object> __mStack, CLRMethod __method, bool isNewObj)
        {
            // The domain is passed, together with __mStack, to every ToObject call below, which
            // turns a stack slot back into an object.
            ILRuntime.Runtime.Enviorment.AppDomain __domain = __intp.AppDomain;
            // Taken before any slot is freed because it marks the lowest slot of this call.
            // Returning it as the new top removes all five slots and pushes nothing, which fits a
            // void method.
            StackObject* ptr_of_this_method = ILIntepreter.Minus(__esp, 5);
            StackObject* ptr_of_this_method_1 = ILIntepreter.Minus(__esp, 1);
            // esp-1 holds the last declared parameter, so reading starts with args and moves
            // toward the instance.
            System.Object @args1 = (System.Object)typeof(System.Object).CheckCLRTypes(StackObject.ToObject(ptr_of_this_method_1, __domain, __mStack));
            
            // Each slot is freed only after its value has been read into a local, so the object
            // the call needs is already held before the slot is released.
            __intp.Free(ptr_of_this_method_1);
            StackObject* ptr_of_this_method_2 = ILIntepreter.Minus(__esp, 2);
            System.Object id1 = (System.Object)typeof(System.Object).CheckCLRTypes(StackObject.ToObject(ptr_of_this_method_2, __domain, __mStack));
            
            __intp.Free(ptr_of_this_method_2);
            StackObject* ptr_of_this_method_3 = ILIntepreter.Minus(__esp, 3);
            System.Object @base1 = (System.Object)typeof(System.Object).CheckCLRTypes(StackObject.ToObject(ptr_of_this_method_3, __domain, __mStack));
            
            __intp.Free(ptr_of_this_method_3);
            StackObject* ptr_of_this_method_4 = ILIntepreter.Minus(__esp, 4);
            // The cast to string throws if the converted value is neither a string nor null, and
            // any slots above it have already been freed by then.
            System.String talkWords = (System.String)typeof(System.String).CheckCLRTypes(StackObject.ToObject(ptr_of_this_method_4, __domain, __mStack));
            
            __intp.Free(ptr_of_this_method_4);
            StackObject* ptr_of_this_method_5 = ILIntepreter.Minus(__esp, 5);
            // The instance is read last because it sits deepest. If it converts to null, the call
            // below throws NullReferenceException after all five slots are freed.
            global::wxb.RefType instance_of_this_method = (global::wxb.RefType)typeof(global::wxb.RefType).CheckCLRTypes(StackObject.ToObject(ptr_of_this_method_5, __domain, __mStack));
            
            __intp.Free(ptr_of_this_method_5);

            // Values go into the call in the reverse of the order they were read, which puts them
            // back in their declared positions.
            instance_of_this_method.TryInvokeMethod(talkWords, @base1, id1, @args1);

            return ptr_of_this_method;
        }

        static StackObject* TryInvokeMethod_40(ILIntepreter __intp, StackObject* __esp, IList<object> __mStack, CLRMethod __method, bool isNewObj)
        {
            ILRuntime.Runtime.Enviorment.AppDomain __domain = __intp.AppDomain;
            // Six slots belong to this call. Returning this pointer leaves the stack as it was
            // before the instance was pushed.
            StackObject* ptr_of_this_method = ILIntepreter.Minus(__esp, 6);
            StackObject* ptr_of_this_method_1 = ILIntepreter.Minus(__esp, 1);
            // The first read is the topmost slot, which holds the last parameter of the overload.
            System.Object @args2 = (System.Object)typeof(System.Object).CheckCLRTypes(StackObject.ToObject(ptr_of_this_method_1, __domain, __mStack));
            
            __intp.Free(ptr_of_this_method_1);
            StackObject* ptr_of_this_method_2 = ILIntepreter.Minus(__esp, 2);
            System.Object args1 = (System.Object)typeof(System.Object).CheckCLRTypes(StackObject.ToObject(ptr_of_this_method_2, __domain, __mStack));
            
            __intp.Free(ptr_of_this_method_2);
            StackObject* ptr_of_this_method_3 = ILIntepreter.Minus(__esp, 3);
            System.Object id1 = (System.Object)typeof(System.Object).CheckCLRTypes(StackObject.ToObject(ptr_of_this_method_3, __domain, __mStack));
            
            __intp.Free(ptr_of_this_method_3);
            StackObject* ptr_of_this_method_4 = ILIntepreter.Minus(__esp, 4);
            // @base1 sits directly above talkWords, at esp-4 in this six-slot layout.
            System.Object @base1 = (System.Object)typeof(System.Object).CheckCLRTypes(StackObject.ToObject(ptr_of_this_method_4, __domain, __mStack));
            
            __intp.Free(ptr_of_this_method_4);
            StackObject* ptr_of_this_method_5 = ILIntepreter.Minus(__esp, 5);
            // talkWords is always the slot just above the instance, one deeper than the count of
            // object arguments. Here there are four objects, so it is at esp-5.
            System.String talkWords = (System.String)typeof(System.String).CheckCLRTypes(StackObject.ToObject(ptr_of_this_method_5, __domain, __mStack));
            
            __intp.Free(ptr_of_this_method_5);
            StackObject* ptr_of_this_method_6 = ILIntepreter.Minus(__esp, 6);
            // The deepest slot holds the target object and is read only after every argument has
            // been taken off.
            global::wxb.RefType instance_of_this_method = (global::wxb.RefType)typeof(global::wxb.RefType).CheckCLRTypes(StackObject.ToObject(ptr_of_this_method_6, __domain, __mStack));
            
            __intp.Free(ptr_of_this_method_6);

            // The void call's outcome is not written anywhere on the stack, since nothing is
            // pushed back.
            instance_of_this_method.TryInvokeMethod(talkWords, @base1, id1, args1, @args2);

            return ptr_of_this_method;
        }


        /// <summary>
        /// Handles the overload with talkWords and five objects: seven slots, with the instance at
        /// esp-7 and args3 at esp-1.
        /// </summary>
        static StackObject* TryInvokeMethod_41(ILIntepreter __intp, StackObject* __esp, IList<object> __mStack, CLRMethod __method, bool isNewObj)
        {
            ILRuntime.Runtime.Enviorment.AppDomain __domain = __intp.AppDomain;
            // The offset always equals the parameter count plus one for the instance; here that is
            // 6 + 1 = 7.
            StackObject* ptr_of_this_method = ILIntepreter.Minus(__esp, 7);
            StackObject* ptr_of_this_method_1 = ILIntepreter.Minus(__esp, 1);
            System.Object args3 = (System.Object)typeof(System.Object).CheckCLRTypes(StackObject.ToObject(ptr_of_this_method_1, __domain, __mStack));
            
            __intp.Free(ptr_of_this_method_1);
            StackObject* ptr_of_this_method_2 = ILIntepreter.Minus(__esp, 2);
            System.Object args2 = (System.Object)typeof(System.Object).CheckCLRTypes(StackObject.ToObject(ptr_of_this_method_2, __domain, __mStack));
            
            __intp.Free(ptr_of_this_method_2);
            StackObject* ptr_of_this_method_3 = ILIntepreter.Minus(__esp, 3);
            // args11 comes from esp-3 and is passed as the fourth parameter, right after id1.
            System.Object args11 = (System.Object)typeof(System.Object).CheckCLRTypes(StackObject.ToObject(ptr_of_this_method_3, __domain, __mStack));
            
            __intp.Free(ptr_of_this_method_3);
            StackObject* ptr_of_this_method_4 = ILIntepreter.Minus(__esp, 4);
            System.Object id1 = (System.Object)typeof(System.Object).CheckCLRTypes(StackObject.ToObject(ptr_of_this_method_4, __domain, __mStack));
            
            __intp.Free(ptr_of_this_method_4);
            StackObject* ptr_of_this_method_5 = ILIntepreter.Minus(__esp, 5);
            System.Object @base1 = (System.Object)typeof(System.Object).CheckCLRTypes(StackObject.ToObject(ptr_of_this_method_5, __domain, __mStack));
            
            __intp.Free(ptr_of_this_method_5);
            StackObject* ptr_of_this_method_6 = ILIntepreter.Minus(__esp, 6);
            // talkWords is at esp-6 because five object arguments are above it.
            System.String talkWords = (System.String)typeof(System.String).CheckCLRTypes(StackObject.ToObject(ptr_of_this_method_6, __domain, __mStack));
            
            __intp.Free(ptr_of_this_method_6);
            StackObject* ptr_of_this_method_7 = ILIntepreter.Minus(__esp, 7);
            global::wxb.RefType instance_of_this_method = (global::wxb.RefType)typeof(global::wxb.RefType).CheckCLRTypes(StackObject.ToObject(ptr_of_this_method_7, __domain, __mStack));
            
            __intp.Free(ptr_of_this_method_7);

            // The base1 passed here is the same local declared as @base1; the @ prefix does not
            // change the name.
            instance_of_this_method.TryInvokeMethod(talkWords, base1, id1, args11, args2, args3);

            return ptr_of_this_method;
        }

        /// <summary>
        /// Handles the overload with talkWords and six objects, eight slots in all. The instance is
        /// at esp-8 and args4 is at esp-1.
        /// </summary>
        static StackObject* TryInvokeMethod_42(ILIntepreter __intp, StackObject* __esp, IList<object> __mStack, CLRMethod __method, bool isNewObj)
        {
            ILRuntime.Runtime.Enviorment.AppDomain __domain = __intp.AppDomain;
            // Returning esp-8 pops the instance, talkWords and six objects with no result slot
            // kept.
            StackObject* ptr_of_this_method = ILIntepreter.Minus(__esp, 8);
            StackObject* ptr_of_this_method_1 = ILIntepreter.Minus(__esp, 1);
            System.Object args4 = (System.Object)typeof(System.Object).CheckCLRTypes(StackObject.ToObject(ptr_of_this_method_1, __domain, __mStack));
            
            __intp.Free(ptr_of_this_method_1);
            StackObject* ptr_of_this_method_2 = ILIntepreter.Minus(__esp, 2);
            System.Object args3 = (System.Object)typeof(System.Object).CheckCLRTypes(StackObject.ToObject(ptr_of_this_method_2, __domain, __mStack));
            
            __intp.Free(ptr_of_this_method_2);
            StackObject* ptr_of_this_method_3 = ILIntepreter.Minus(__esp, 3);
            System.Object args2 = (System.Object)typeof(System.Object).CheckCLRTypes(StackObject.ToObject(ptr_of_this_method_3, __domain, __mStack));
            
            __intp.Free(ptr_of_this_method_3);
            StackObject* ptr_of_this_method_4 = ILIntepreter.Minus(__esp, 4);
            // Counting down from the top, args11 is the fourth slot read, at esp-4; it is the
            // first of the trailing objects in declaration order.
            System.Object args11 = (System.Object)typeof(System.Object).CheckCLRTypes(StackObject.ToObject(ptr_of_this_method_4, __domain, __mStack));
            
            __intp.Free(ptr_of_this_method_4);
            StackObject* ptr_of_this_method_5 = ILIntepreter.Minus(__esp, 5);
            System.Object id1 = (System.Object)typeof(System.Object).CheckCLRTypes(StackObject.ToObject(ptr_of_this_method_5, __domain, __mStack));
            
            __intp.Free(ptr_of_this_method_5);
            StackObject* ptr_of_this_method_6 = ILIntepreter.Minus(__esp, 6);
            System.Object @base1 = (System.Object)typeof(System.Object).CheckCLRTypes(StackObject.ToObject(ptr_of_this_method_6, __domain, __mStack));
            
            __intp.Free(ptr_of_this_method_6);
            StackObject* ptr_of_this_method_7 = ILIntepreter.Minus(__esp, 7);
            // talkWords is at esp-7 here, one slot above the instance.
            System.String talkWords = (System.String)typeof(System.String).CheckCLRTypes(StackObject.ToObject(ptr_of_this_method_7, __domain, __mStack));
            
            __intp.Free(ptr_of_this_method_7);
            StackObject* ptr_of_this_method_8 = ILIntepreter.Minus(__esp, 8);
            // A value that is not a wxb.RefType, and not null, makes this cast throw, and by then
            // the seven argument slots above it are already freed.
            global::wxb.RefType instance_of_this_method = (global::wxb.RefType)typeof(global::wxb.RefType).CheckCLRTypes(StackObject.ToObject(ptr_of_this_method_8, __domain, __mStack));
            
            __intp.Free(ptr_of_this_method_8);

            instance_of_this_method.TryInvokeMethod(talkWords, @base1, id1, args11, args2, args3, args4);

            return ptr_of_this_method;
        }

        /// <summary>
        /// Handles the overload with talkWords and seven objects: nine slots, with the instance at
        /// esp-9 and args5 at esp-1.
        /// </summary>
        static StackObject* TryInvokeMethod_43(ILIntepreter __intp, StackObject* __esp, IList<object> __mStack, CLRMethod __method, bool isNewObj)
        {
            ILRuntime.Runtime.Enviorment.AppDomain __domain = __intp.AppDomain;
            // Nine slots are released in this call: one for the instance, one for talkWords and
            // seven for the objects.
            StackObject* ptr_of_this_method = ILIntepreter.Minus(__esp, 9);
            StackObject* ptr_of_this_method_1 = ILIntepreter.Minus(__esp, 1);
            System.Object args5 = (System.Object)typeof(System.Object).CheckCLRTypes(StackObject.ToObject(ptr_of_this_method_1, __domain, __mStack));
            
            __intp.Free(ptr_of_this_method_1);
            StackObject* ptr_of_this_method_2 = ILIntepreter.Minus(__esp, 2);
            System.Object args4 = (System.Object)typeof(System.Object).CheckCLRTypes(StackObject.ToObject(ptr_of_this_method_2, __domain, __mStack));
            
            __intp.Free(ptr_of_this_method_2);
            StackObject* ptr_of_this_method_3 = ILIntepreter.Minus(__esp, 3);
            System.Object args3 = (System.Object)typeof(System.Object).CheckCLRTypes(StackObject.ToObject(ptr_of_this_method_3, __domain, __mStack));
            
            __intp.Free(ptr_of_this_method_3);
            StackObject* ptr_of_this_method_4 = ILIntepreter.Minus(__esp, 4);
            System.Object args2 = (System.Object)typeof(System.Object).CheckCLRTypes(StackObject.ToObject(ptr_of_this_method_4, __domain, __mStack));
            
            __intp.Free(ptr_of_this_method_4);
            StackObject* ptr_of_this_method_5 = ILIntepreter.Minus(__esp, 5);
            // args11 is at esp-5 here because four later objects, args2 to args5, are above it.
            System.Object args11 = (System.Object)typeof(System.Object).CheckCLRTypes(StackObject.ToObject(ptr_of_this_method_5, __domain, __mStack));
            
            __intp.Free(ptr_of_this_method_5);
            StackObject* ptr_of_this_method_6 = ILIntepreter.Minus(__esp, 6);
            System.Object id1 = (System.Object)typeof(System.Object).CheckCLRTypes(StackObject.ToObject(ptr_of_this_method_6, __domain, __mStack));
            
            __intp.Free(ptr_of_this_method_6);
            StackObject* ptr_of_this_method_7 = ILIntepreter.Minus(__esp, 7);
            System.Object @base1 = (System.Object)typeof(System.Object).CheckCLRTypes(StackObject.ToObject(ptr_of_this_method_7, __domain, __mStack));
            
            __intp.Free(ptr_of_this_method_7);
            StackObject* ptr_of_this_method_8 = ILIntepreter.Minus(__esp, 8);
            // talkWords is at esp-8 for this overload.
            System.String talkWords = (System.String)typeof(System.String).CheckCLRTypes(StackObject.ToObject(ptr_of_this_method_8, __domain, __mStack));
            
            __intp.Free(ptr_of_this_method_8);
            StackObject* ptr_of_this_method_9 = ILIntepreter.Minus(__esp, 9);
            global::wxb.RefType instance_of_this_method = (global::wxb.RefType)typeof(global::wxb.RefType).CheckCLRTypes(StackObject.ToObject(ptr_of_this_method_9, __domain, __mStack));
            
            __intp.Free(ptr_of_this_method_9);

            // The eight values are passed in declared order, which reverses their order on the
            // stack.
            instance_of_this_method.TryInvokeMethod(talkWords, @base1, id1, args11, args2, args3, args4, args5);

            return ptr_of_this_method;
        }

        /// <summary>
        /// Handles the overload with talkWords and eight objects: ten slots, with the instance at
        /// esp-10 and args6 at esp-1.
        /// </summary>
        static StackObject* TryInvokeMethod_44(ILIntepreter __intp, StackObject* __esp, IList<object> __mStack, CLRMethod __method, bool isNewObj)
        {
            ILRuntime.Runtime.Enviorment.AppDomain __domain = __intp.AppDomain;
            // Returning esp-10 removes all ten slots of the call and keeps no result.
            StackObject* ptr_of_this_method = ILIntepreter.Minus(__esp, 10);
            StackObject* ptr_of_this_method_1 = ILIntepreter.Minus(__esp, 1);
            System.Object args6 = (System.Object)typeof(System.Object).CheckCLRTypes(StackObject.ToObject(ptr_of_this_method_1, __domain, __mStack));
            
            __intp.Free(ptr_of_this_method_1);
            StackObject* ptr_of_this_method_2 = ILIntepreter.Minus(__esp, 2);
            System.Object args5 = (System.Object)typeof(System.Object).CheckCLRTypes(StackObject.ToObject(ptr_of_this_method_2, __domain, __mStack));
            
            __intp.Free(ptr_of_this_method_2);
            StackObject* ptr_of_this_method_3 = ILIntepreter.Minus(__esp, 3);
            System.Object args4 = (System.Object)typeof(System.Object).CheckCLRTypes(StackObject.ToObject(ptr_of_this_method_3, __domain, __mStack));
            
            __intp.Free(ptr_of_this_method_3);
            StackObject* ptr_of_this_method_4 = ILIntepreter.Minus(__esp, 4);
            System.Object args3 = (System.Object)typeof(System.Object).CheckCLRTypes(StackObject.ToObject(ptr_of_this_method_4, __domain, __mStack));
            
            __intp.Free(ptr_of_this_method_4);
            StackObject* ptr_of_this_method_5 = ILIntepreter.Minus(__esp, 5);
            System.Object args2 = (System.Object)typeof(System.Object).CheckCLRTypes(StackObject.ToObject(ptr_of_this_method_5, __domain, __mStack));
            
            __intp.Free(ptr_of_this_method_5);
            StackObject* ptr_of_this_method_6 = ILIntepreter.Minus(__esp, 6);
            // args11 is at esp-6, under five later objects, args2 to args6.
            System.Object args11 = (System.Object)typeof(System.Object).CheckCLRTypes(StackObject.ToObject(ptr_of_this_method_6, __domain, __mStack));
            
            __intp.Free(ptr_of_this_method_6);
            StackObject* ptr_of_this_method_7 = ILIntepreter.Minus(__esp, 7);
            System.Object id1 = (System.Object)typeof(System.Object).CheckCLRTypes(StackObject.ToObject(ptr_of_this_method_7, __domain, __mStack));
            
            __intp.Free(ptr_of_this_method_7);
            StackObject* ptr_of_this_method_8 = ILIntepreter.Minus(__esp, 8);
            System.Object @base1 = (System.Object)typeof(System.Object).CheckCLRTypes(StackObject.ToObject(ptr_of_this_method_8, __domain, __mStack));
            
            __intp.Free(ptr_of_this_method_8);
            StackObject* ptr_of_this_method_9 = ILIntepreter.Minus(__esp, 9);
            // talkWords is at esp-9, one above the instance at esp-10.
            System.String talkWords = (System.String)typeof(System.String).CheckCLRTypes(StackObject.ToObject(ptr_of_this_method_9, __domain, __mStack));
            
            __intp.Free(ptr_of_this_method_9);
            StackObject* ptr_of_this_method_10 = ILIntepreter.Minus(__esp, 10);
            global::wxb.RefType instance_of_this_method = (global::wxb.RefType)typeof(global::wxb.RefType).CheckCLRTypes(StackObject.ToObject(ptr_of_this_method_10, __domain, __mStack));
            
            __intp.Free(ptr_of_this_method_10);

            // This overload takes nine parameters, talkWords plus eight objects, which matches the
            // ten slots minus the instance.
            instance_of_this_method.TryInvokeMethod(talkWords, @base1, id1, args11, args2, args3, args4, args5, args6);

            return ptr_of_this_method;
        }
        /// <summary>
        /// Handles the overload with talkWords and nine objects: eleven slots, with the instance at
        /// esp-11 and args7 at esp-1.
        /// </summary>
        static StackObject* TryInvokeMethod_45(ILIntepreter __intp, StackObject* __esp, IList<object> __mStack, CLRMethod __method, bool isNewObj)
        {
            ILRuntime.Runtime.Enviorment.AppDomain __domain = __intp.AppDomain;
            // Eleven slots are popped on return: nine objects, talkWords and the instance.
            StackObject* ptr_of_this_method = ILIntepreter.Minus(__esp, 11);
            StackObject* ptr_of_this_method_1 = ILIntepreter.Minus(__esp, 1);
            System.Object args7 = (System.Object)typeof(System.Object).CheckCLRTypes(StackObject.ToObject(ptr_of_this_method_1, __domain, __mStack));
            
            __intp.Free(ptr_of_this_method_1);
            StackObject* ptr_of_this_method_2 = ILIntepreter.Minus(__esp, 2);
            System.Object args6 = (System.Object)typeof(System.Object).CheckCLRTypes(StackObject.ToObject(ptr_of_this_method_2, __domain, __mStack));
            
            __intp.Free(ptr_of_this_method_2);
            StackObject* ptr_of_this_method_3 = ILIntepreter.Minus(__esp, 3);
            System.Object args5 = (System.Object)typeof(System.Object).CheckCLRTypes(StackObject.ToObject(ptr_of_this_method_3, __domain, __mStack));
            
            __intp.Free(ptr_of_this_method_3);
            StackObject* ptr_of_this_method_4 = ILIntepreter.Minus(__esp, 4);
            System.Object args4 = (System.Object)typeof(System.Object).CheckCLRTypes(StackObject.ToObject(ptr_of_this_method_4, __domain, __mStack));
            
            __intp.Free(ptr_of_this_method_4);
            StackObject* ptr_of_this_method_5 = ILIntepreter.Minus(__esp, 5);
            System.Object args3 = (System.Object)typeof(System.Object).CheckCLRTypes(StackObject.ToObject(ptr_of_this_method_5, __domain, __mStack));
            
            __intp.Free(ptr_of_this_method_5);
            StackObject* ptr_of_this_method_6 = ILIntepreter.Minus(__esp, 6);
            System.Object args2 = (System.Object)typeof(System.Object).CheckCLRTypes(StackObject.ToObject(ptr_of_this_method_6, __domain, __mStack));
            
            __intp.Free(ptr_of_this_method_6);
            StackObject* ptr_of_this_method_7 = ILIntepreter.Minus(__esp, 7);
            // args11 is at esp-7, under six later objects, args2 to args7.
            System.Object args11 = (System.Object)typeof(System.Object).CheckCLRTypes(StackObject.ToObject(ptr_of_this_method_7, __domain, __mStack));
            
            __intp.Free(ptr_of_this_method_7);
            StackObject* ptr_of_this_method_8 = ILIntepreter.Minus(__esp, 8);
            System.Object id1 = (System.Object)typeof(System.Object).CheckCLRTypes(StackObject.ToObject(ptr_of_this_method_8, __domain, __mStack));
            
            __intp.Free(ptr_of_this_method_8);
            StackObject* ptr_of_this_method_9 = ILIntepreter.Minus(__esp, 9);
            System.Object @base1 = (System.Object)typeof(System.Object).CheckCLRTypes(StackObject.ToObject(ptr_of_this_method_9, __domain, __mStack));
            
            __intp.Free(ptr_of_this_method_9);
            StackObject* ptr_of_this_method_10 = ILIntepreter.Minus(__esp, 10);
            // talkWords is at esp-10 for this overload.
            System.String talkWords = (System.String)typeof(System.String).CheckCLRTypes(StackObject.ToObject(ptr_of_this_method_10, __domain, __mStack));
            
            __intp.Free(ptr_of_this_method_10);
            StackObject* ptr_of_this_method_11 = ILIntepreter.Minus(__esp, 11);
            global::wxb.RefType instance_of_this_method = (global::wxb.RefType)typeof(global::wxb.RefType).CheckCLRTypes(StackObject.ToObject(ptr_of_this_method_11, __domain, __mStack));
            
            __intp.Free(ptr_of_this_method_11);

            // Ten values are passed in declared order, which reverses their order on the stack.
            instance_of_this_method.TryInvokeMethod(talkWords, @base1, id1, args11, args2, args3, args4, args5, args6, args7);

            return ptr_of_this_method;
        }
        /// <summary>
        /// Handles the largest overload, with talkWords and ten objects, which is index 7 in
        /// Register with a type array of length 7 + 4 = 11. The instance is at esp-12 and args8 is
        /// at esp-1.
        /// </summary>
        static StackObject* TryInvokeMethod_46(ILIntepreter __intp, StackObject* __esp, IList<object> __mStack, CLRMethod __method, bool isNewObj)
        {
            ILRuntime.Runtime.Enviorment.AppDomain __domain = __intp.AppDomain;
            // Twelve slots are removed on return: ten objects, talkWords and the instance.
            StackObject* ptr_of_this_method = ILIntepreter.Minus(__esp, 12);
            StackObject* ptr_of_this_method_1 = ILIntepreter.Minus(__esp, 1);
            System.Object args8 = (System.Object)typeof(System.Object).CheckCLRTypes(StackObject.ToObject(ptr_of_this_method_1, __domain, __mStack));
            
            __intp.Free(ptr_of_this_method_1);
            StackObject* ptr_of_this_method_2 = ILIntepreter.Minus(__esp, 2);
            System.Object args7 = (System.Object)typeof(System.Object).CheckCLRTypes(StackObject.ToObject(ptr_of_this_method_2, __domain, __mStack));
            
            __intp.Free(ptr_of_this_method_2);
            StackObject* ptr_of_this_method_3 = ILIntepreter.Minus(__esp, 3);
            System.Object args6 = (System.Object)typeof(System.Object).CheckCLRTypes(StackObject.ToObject(ptr_of_this_method_3, __domain, __mStack));
            
            __intp.Free(ptr_of_this_method_3);
            StackObject* ptr_of_this_method_4 = ILIntepreter.Minus(__esp, 4);
            System.Object args5 = (System.Object)typeof(System.Object).CheckCLRTypes(StackObject.ToObject(ptr_of_this_method_4, __domain, __mStack));
            
            __intp.Free(ptr_of_this_method_4);
            StackObject* ptr_of_this_method_5 = ILIntepreter.Minus(__esp, 5);
            System.Object args4 = (System.Object)typeof(System.Object).CheckCLRTypes(StackObject.ToObject(ptr_of_this_method_5, __domain, __mStack));
            
            __intp.Free(ptr_of_this_method_5);
            StackObject* ptr_of_this_method_6 = ILIntepreter.Minus(__esp, 6);
            System.Object args3 = (System.Object)typeof(System.Object).CheckCLRTypes(StackObject.ToObject(ptr_of_this_method_6, __domain, __mStack));
            
            __intp.Free(ptr_of_this_method_6);
            StackObject* ptr_of_this_method_7 = ILIntepreter.Minus(__esp, 7);
            System.Object args2 = (System.Object)typeof(System.Object).CheckCLRTypes(StackObject.ToObject(ptr_of_this_method_7, __domain, __mStack));
            
            __intp.Free(ptr_of_this_method_7);
            StackObject* ptr_of_this_method_8 = ILIntepreter.Minus(__esp, 8);
            // args11 is at esp-8, under seven later objects, args2 to args8.
            System.Object args11 = (System.Object)typeof(System.Object).CheckCLRTypes(StackObject.ToObject(ptr_of_this_method_8, __domain, __mStack));
            
            __intp.Free(ptr_of_this_method_8);
            StackObject* ptr_of_this_method_9 = ILIntepreter.Minus(__esp, 9);
            System.Object id1 = (System.Object)typeof(System.Object).CheckCLRTypes(StackObject.ToObject(ptr_of_this_method_9, __domain, __mStack));
            
            __intp.Free(ptr_of_this_method_9);
            StackObject* ptr_of_this_method_10 = ILIntepreter.Minus(__esp, 10);
            System.Object @base1 = (System.Object)typeof(System.Object).CheckCLRTypes(StackObject.ToObject(ptr_of_this_method_10, __domain, __mStack));
            
            __intp.Free(ptr_of_this_method_10);
            StackObject* ptr_of_this_method_11 = ILIntepreter.Minus(__esp, 11);
            // talkWords is at esp-11, just above the instance slot.
            System.String talkWords = (System.String)typeof(System.String).CheckCLRTypes(StackObject.ToObject(ptr_of_this_method_11, __domain, __mStack));
            
            __intp.Free(ptr_of_this_method_11);
            StackObject* ptr_of_this_method_12 = ILIntepreter.Minus(__esp, 12);
            global::wxb.RefType instance_of_this_method = (global::wxb.RefType)typeof(global::wxb.RefType).CheckCLRTypes(StackObject.ToObject(ptr_of_this_method_12, __domain, __mStack));
            
            __intp.Free(ptr_of_this_method_12);

            // Eleven values go in, talkWords followed by ten objects, in declared order.
            instance_of_this_method.TryInvokeMethod(talkWords, @base1, id1, args11, args2, args3, args4, args5, args6, args7, args8);

            return ptr_of_this_method;
        }

        /// <summary>
        /// Handles TryInvokeMethodReturn taking only talkWords. The caller has pushed two slots,
        /// the instance at esp-2 and talkWords at esp-1, and the result replaces them.
        /// </summary>
        static StackObject* TryInvokeMethodReturn_47(ILIntepreter __intp, StackObject* __esp, IList<object> __mStack, CLRMethod __method, bool isNewObj)
        {
            ILRuntime.Runtime.Enviorment.AppDomain __domain = __intp.AppDomain;
            // The result goes into the instance's slot, so after the push one slot holds the
            // result where two were before.
            StackObject* __ret = ILIntepreter.Minus(__esp, 2);
            StackObject* ptr_of_this_method;
            // The same pointer variable is reused for each slot because each value is freed before
            // the next is read.
            ptr_of_this_method = ILIntepreter.Minus(__esp, 1);
            System.String talkWords = (System.String)typeof(System.String).CheckCLRTypes(StackObject.ToObject(ptr_of_this_method, __domain, __mStack));
            __intp.Free(ptr_of_this_method);

            ptr_of_this_method = ILIntepreter.Minus(__esp, 2);
            // The instance is read after talkWords, mirroring the void handlers, so its slot is
            // freed before the result is written over it.
            global::wxb.RefType instance_of_this_method = (global::wxb.RefType)typeof(global::wxb.RefType).CheckCLRTypes(StackObject.ToObject(ptr_of_this_method, __domain, __mStack));
            __intp.Free(ptr_of_this_method);

            // The static type of the result comes from the overload, and the code below handles it
            // only as object.
            var result_of_this_method = instance_of_this_method.TryInvokeMethodReturn(talkWords);
            object obj_result_of_this_method = result_of_this_method;
            // An adaptor wraps an instance of an interpreted type. Unwrapping it hands script code
            // its own ILInstance instead of the CLR-side wrapper.
            if(obj_result_of_this_method is CrossBindingAdaptorType)
            {    
                return ILIntepreter.PushObject(__ret, __mStack, ((CrossBindingAdaptorType)obj_result_of_this_method).ILInstance, true);
            }
            // Any result that is not an adaptor reaches this line, including null, which never
            // passes the is test.
            return ILIntepreter.PushObject(__ret, __mStack, result_of_this_method, true);
        }

        /// <summary>
        /// Handles TryInvokeMethodReturn taking talkWords and one object, across three slots. The
        /// instance is at esp-3, talkWords at esp-2 and id at esp-1, and the result replaces all
        /// three.
        /// </summary>
        static StackObject* TryInvokeMethodReturn_48(ILIntepreter __intp, StackObject* __esp, IList<object> __mStack, CLRMethod __method, bool isNewObj)
        {
            ILRuntime.Runtime.Enviorment.AppDomain __domain = __intp.AppDomain;
            // With three slots in the call, the result slot is esp-3, the lowest one, where the
            // instance was.
            StackObject* __ret = ILIntepreter.Minus(__esp, 3);
            StackObject* ptr_of_this_method;
            ptr_of_this_method = ILIntepreter.Minus(__esp, 1);
            // id is the last parameter, so it is on top and read first.
            System.Object id1 = (System.Object)typeof(System.Object).CheckCLRTypes(StackObject.ToObject(ptr_of_this_method, __domain, __mStack));
            __intp.Free(ptr_of_this_method);

            ptr_of_this_method = ILIntepreter.Minus(__esp, 2);
            // talkWords is one slot below id, and a value that is neither a string nor null fails
            // the cast here.
            System.String talkWords = (System.String)typeof(System.String).CheckCLRTypes(StackObject.ToObject(ptr_of_this_method, __domain, __mStack));
            __intp.Free(ptr_of_this_method);

            ptr_of_this_method = ILIntepreter.Minus(__esp, 3);
            // The instance is the deepest of the three slots and is read last.
            global::wxb.RefType instance_of_this_method = (global::wxb.RefType)typeof(global::wxb.RefType).CheckCLRTypes(StackObject.ToObject(ptr_of_this_method, __domain, __mStack));
            __intp.Free(ptr_of_this_method);

            // talkWords and id1 go back in declared order, the reverse of the order they were
            // read.
            var result_of_this_method = instance_of_this_method.TryInvokeMethodReturn(talkWords, id1);
            object obj_result_of_this_method = result_of_this_method;
            // The same adaptor unwrapping as the one-argument handler applies, so a wrapped
            // interpreted instance comes back as its ILInstance.
            if(obj_result_of_this_method is CrossBindingAdaptorType)
            {    
                return ILIntepreter.PushObject(__ret, __mStack, ((CrossBindingAdaptorType)obj_result_of_this_method).ILInstance, true);
            }
            // The result is written over the former instance slot, and the returned pointer
            // becomes the new stack top.
            return ILIntepreter.PushObject(__ret, __mStack, result_of_this_method, true);
        }
    }
}
