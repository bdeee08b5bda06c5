/*
 * Wraps RefType field and property lookups so that each result comes back cast to T. Also offers a
 * get-or-add helper that returns the existing component of type T, or attaches a new one when none
 * is found.
 */
using UnityEngine;
using System;
using System.Reflection;
using wxb;

namespace hot
{
    static class Extension
    {
        public static T GetField<T>(this RefType refType, String name)
        {
            // The cast throws if the looked-up value cannot be converted to T; the Try variants
            // share this cast.
            return (T)refType.GetField(name);
        }

        public static T TryGetField<T>(this RefType refType, String name)
        {
            return (T)refType.TryGetField(name);
        }

        public static T GetProperty<T>(this RefType refType, String name)
        {
            return (T)refType.GetProperty(name);
        }

        public static T TryGetProperty<T>(this RefType refType, String name)
        {
            return (T)refType.TryGetProperty(name);
        }
        public static T GetOrAddHComponent<T>(this GameObject go) where T : Component
        {
            Type type = typeof(T);
            Component comp = go.GetComponent(type);
            if (comp == null) comp = go.AddComponent(type);
            return (T)(object)comp;
        }

        public static T GetOrAddHComponent<T>(this Component mono) where T : Component
        {
            Type type = typeof(T);
            Component comp = mono.GetComponent(type);
            // Component has no AddComponent, so the new component is attached to the owning
            // GameObject.
            if (comp == null) comp = mono.gameObject.AddComponent(type);
            return (T)(object)comp;
        }
    }

}
