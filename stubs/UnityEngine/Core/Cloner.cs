// 替身：Unity 的 Instantiate（深拷贝物体树及其组件，树内引用指向副本）与序列化字段的规则
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    static class Cloner
    {
        static readonly Assembly s_Engine = typeof(Object).Assembly;

        internal static bool IsEngineType(Type t) { return t.Assembly == s_Engine; }

        // 脚本的序列化字段：public 或 [SerializeField]，非 static、非 readonly、非 [NonSerialized]
        internal static IEnumerable<FieldInfo> Fields(Type type, bool all)
        {
            for (var t = type; t != null && t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component) && t != typeof(Object) && t != typeof(object); t = t.BaseType)
            {
                foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (all || IsSerialized(f)) yield return f;
                }
            }
        }

        internal static bool IsSerialized(FieldInfo f)
        {
            if (f.IsStatic || f.IsInitOnly || f.IsNotSerialized) return false;
            if (!f.IsPublic && f.GetCustomAttribute<SerializeField>() == null) return false;
            return IsSerializableType(f.FieldType);
        }

        static bool IsSerializableType(Type t)
        {
            if (t.IsPrimitive || t.IsEnum || t == typeof(string) || typeof(Object).IsAssignableFrom(t)) return true;
            // Jagged arrays and lists of lists pass as serialized here; Unity's serializer skips
            // nested containers.
            if (t.IsArray) return IsSerializableType(t.GetElementType());
            if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)) return IsSerializableType(t.GetGenericArguments()[0]);
            if (typeof(Delegate).IsAssignableFrom(t) || t.IsInterface || t.IsAbstract) return false;
            if (IsEngineType(t)) return true;
            return t.IsSerializable || t.GetCustomAttribute<SerializableAttribute>() != null;
        }

        internal static Object Clone(Object original, Transform parent, bool worldStays, Vector3? pos, Quaternion? rot)
        {
            if (original == null) throw new ArgumentException("The Object you want to instantiate is null.");
            GameObject srcGo = original as GameObject ?? (original as Component)?.gameObject;
            if (srcGo == null)
            {
                // A member-by-member copy shares the original's lists and objects; Unity copies
                // such objects through serialization, giving the copy separate containers.
                var copy = (Object)typeof(object).GetMethod("MemberwiseClone", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(original, null);
                copy.name = original.name + "(Clone)";
                copy.OnCloned();
                return copy;
            }
            var map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
            var root = Build(srcGo, map);
            root.name = srcGo.name + "(Clone)";
            foreach (var pair in map.ToArray())
            {
                if (pair.Key is Component sc && !(sc is Transform)) CopyComponent(sc, (Component)pair.Value, map);
            }
            if (parent != null) root.transform.SetParentRaw(parent, worldStays);
            if (pos.HasValue) root.transform.position = pos.Value;
            if (rot.HasValue) root.transform.rotation = rot.Value;
            if (root.activeInHierarchy) Lifecycle.ActiveChanged(root, true);
            return original is GameObject ? (Object)root : (Object)map[original];
        }

        static GameObject Build(GameObject src, Dictionary<object, object> map)
        {
            var go = new GameObject(src.name, false, src.transform is RectTransform ? new[] { typeof(RectTransform) } : new Type[0]);
            go.m_ActiveSelf = src.m_ActiveSelf;
            go.layer = src.layer;
            go.tag = src.tag;
            map[src] = go;
            map[src.transform] = go.transform;
            go.transform.CopyLocal(src.transform);
            foreach (var c in src.m_Components)
            {
                if (c is Transform || c.m_Destroyed) continue;
                var nc = (Component)Activator.CreateInstance(c.GetType(), true);
                go.AttachRaw(nc);
                if (c is Behaviour b) ((Behaviour)nc).SetEnabledRaw(b.enabled);
                map[c] = nc;
            }
            foreach (var ch in src.transform.m_Children)
            {
                var cg = Build(ch.gameObject, map);
                cg.transform.m_Parent = go.transform;
                go.transform.m_Children.Add(cg.transform);
            }
            return go;
        }

        static void CopyComponent(Component src, Component dst, Dictionary<object, object> map)
        {
            bool all = IsEngineType(src.GetType());
            foreach (var f in Fields(src.GetType(), all))
            {
                if (f.IsInitOnly && !all) continue;
                if (typeof(Delegate).IsAssignableFrom(f.FieldType)) continue;
                f.SetValue(dst, CopyValue(f.GetValue(src), map, all));
            }
        }

        internal static object CopyValue(object v, Dictionary<object, object> map, bool all)
        {
            // Null stays null here; Unity instead gives a null field of a serializable plain class
            // a new instance.
            if (v == null) return null;
            if (v is Object o) return map.TryGetValue(o, out var m) ? m : o;
            var t = v.GetType();
            // Structs come back as they are, sharing inner lists and references not redirected to
            // the clone; Unity serializes them field by field.
            if (t.IsPrimitive || t.IsEnum || v is string || t.IsValueType || v is Delegate || v is Type) return v is Delegate ? null : v;
            // Shared references and cycles are kept; Unity serializes plain classes by value, so
            // shared objects become separate copies.
            if (map.TryGetValue(v, out var done)) return done;
            if (v is Array arr)
            {
                var et = t.GetElementType();
                var na = Array.CreateInstance(et, typeof(Delegate).IsAssignableFrom(et) ? 0 : arr.Length);
                map[v] = na;
                for (int i = 0; i < na.Length; i++) na.SetValue(CopyValue(arr.GetValue(i), map, all), i);
                return na;
            }
            if (v is IList list && t.IsGenericType)
            {
                var nl = (IList)Activator.CreateInstance(t);
                map[v] = nl;
                if (!typeof(Delegate).IsAssignableFrom(t.GetGenericArguments()[0]))
                {
                    foreach (var e in list) nl.Add(CopyValue(e, map, all));
                }
                return nl;
            }
            if (v is IDictionary dict && t.GetConstructor(Type.EmptyTypes) != null)
            {
                var nd = (IDictionary)Activator.CreateInstance(t);
                map[v] = nd;
                foreach (DictionaryEntry e in dict) nd[CopyValue(e.Key, map, all)] = CopyValue(e.Value, map, all);
                return nd;
            }
            bool engine = IsEngineType(t);
            if (!engine && !IsSerializableType(t)) return all ? v : null;
            // This copies the runtime type, so a derived instance stays derived; Unity's
            // serializer uses the declared field type.
            var copy = Activator.CreateInstance(t, true);
            map[v] = copy;
            foreach (var f in Fields(t, engine || all))
            {
                if (typeof(Delegate).IsAssignableFrom(f.FieldType)) continue;
                f.SetValue(copy, CopyValue(f.GetValue(v), map, engine || all));
            }
            return copy;
        }
    }
}
