// Part of a plain stand-in for the Unity engine, written for this project; it is not the engine.
// Instantiate: clones a game object hierarchy and copies the serialized fields of its components.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
    static class Cloner
    {
        static readonly Dictionary<Type, FieldInfo[]> fieldCache = new Dictionary<Type, FieldInfo[]>();

        internal static T Instantiate<T>(T original, Vector3? position, Quaternion? rotation) where T : Object
        {
            if (original == null) throw new ArgumentException("The Object you want to instantiate is null.");
            GameObject src = original as GameObject ?? (original as Component)?.gameObject;
            // Only game objects and components can be cloned here; Unity's Instantiate also copies
            // other objects, such as materials, where this stub throws.
            if (src == null) throw new NotSupportedException("Instantiate of " + original.GetType().Name);

            var map = new Dictionary<Object, Object>();
            GameObject root = CloneTree(src, null, map);
            root.name = src.name + "(Clone)";
            root.transform.m_LocalPosition = position ?? src.transform.position;
            root.transform.m_LocalRotation = rotation ?? src.transform.rotation;
            foreach (var pair in map)
                if (pair.Key is Component c && !(c is Transform)) CopyFields(c, pair.Value, c.GetType(), map, 0);
            Lifecycle.Refresh(root);
            return (T)map[original];
        }

        static GameObject CloneTree(GameObject src, Transform parent, Dictionary<Object, Object> map)
        {
            var go = new GameObject(src.name) { tag = src.tag, m_Active = src.m_Active };
            Transform t = go.transform, st = src.transform;
            map[src] = go;
            map[st] = t;
            t.m_Parent = parent;
            parent?.children.Add(t);
            t.m_LocalPosition = st.m_LocalPosition;
            t.m_LocalRotation = st.m_LocalRotation;
            t.m_LocalScale = st.m_LocalScale;
            foreach (var c in src.components)
            {
                if (c is Transform) continue;
                var copy = (Component)Activator.CreateInstance(c.GetType(), true);
                go.Attach(copy);
                map[c] = copy;
            }
            foreach (var child in st.children) CloneTree(child.gameObject, t, map);
            return go;
        }

        static void CopyFields(object src, object dst, Type type, Dictionary<Object, Object> map, int depth)
        {
            for (Type t = type; t != null && t != typeof(Object) && t != typeof(object); t = t.BaseType)
                foreach (var f in Fields(t)) f.SetValue(dst, Copy(f.GetValue(src), map, depth));
        }

        // Unity's rule: public or [SerializeField], not static, readonly or [NonSerialized], of a serializable type.
        static FieldInfo[] Fields(Type t)
        {
            if (fieldCache.TryGetValue(t, out FieldInfo[] fields)) return fields;
            var list = new List<FieldInfo>();
            foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                if (!f.IsInitOnly && !f.IsDefined(typeof(NonSerializedAttribute), false) && (f.IsPublic || f.IsDefined(typeof(SerializeField), false)) && Serializable(f.FieldType))
                    list.Add(f);
            return fieldCache[t] = list.ToArray();
        }

        static bool Serializable(Type t)
        {
            if (t.IsPrimitive || t.IsEnum || t == typeof(string) || typeof(Object).IsAssignableFrom(t)) return true;
            if (t.IsValueType && t.Assembly == typeof(Object).Assembly) return true;
            if (t.IsArray) return t.GetArrayRank() == 1 && Element(t.GetElementType());
            if (IsList(t)) return Element(t.GetGenericArguments()[0]);
            return t.IsDefined(typeof(SerializableAttribute), false) && t.Assembly != typeof(object).Assembly && !t.IsAbstract && !typeof(Delegate).IsAssignableFrom(t);
        }

        static bool Element(Type t) => !t.IsArray && !IsList(t) && Serializable(t);

        static bool IsList(Type t) => t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>);

        static object Copy(object v, Dictionary<Object, Object> map, int depth)
        {
            if (v == null) return null;
            if (v is Object o) return map.TryGetValue(o, out Object clone) ? clone : o;
            Type t = v.GetType();
            if (t.IsPrimitive || t.IsEnum || v is string || (t.IsValueType && t.Assembly == typeof(Object).Assembly)) return v;
            if (depth >= 10) return null;
            if (v is Array a)
            {
                Array r = Array.CreateInstance(t.GetElementType(), a.Length);
                for (int i = 0; i < a.Length; i++) r.SetValue(Copy(a.GetValue(i), map, depth + 1), i);
                return r;
            }
            if (IsList(t))
            {
                var r = (IList)Activator.CreateInstance(t);
                foreach (object e in (IList)v) r.Add(Copy(e, map, depth + 1));
                return r;
            }
            object copy = t.IsValueType ? RuntimeHelpers.GetObjectValue(v)
                : t.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null) != null
                    ? Activator.CreateInstance(t, true) : RuntimeHelpers.GetUninitializedObject(t);
            CopyFields(v, copy, t, map, depth + 1);
            return copy;
        }
    }
}
