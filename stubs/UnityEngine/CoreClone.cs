// Plain stand-in for the Unity engine: Instantiate as a deep copy of the object tree and its serialized fields,
// with references into the copied tree pointing at the copies.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
    internal static class Cloner
    {
        static readonly Dictionary<Type, FieldInfo[]> s_Fields = new Dictionary<Type, FieldInfo[]>();

        // Serialized fields: public (not [NonSerialized]) or [SerializeField], instance, through the class chain.
        internal static FieldInfo[] Fields(Type type)
        {
            if (s_Fields.TryGetValue(type, out var f)) return f;
            var l = new List<FieldInfo>();
            for (var t = type; t != null && t != typeof(Object) && t != typeof(object); t = t.BaseType)
                l.AddRange(t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                    .Where(x => !x.IsInitOnly && !x.IsNotSerialized && (x.IsPublic || x.IsDefined(typeof(SerializeField), true))));
            return s_Fields[type] = l.ToArray();
        }

        internal static Object Clone(Object original, Transform parent, bool place, Vector3 pos, Quaternion rot)
        {
            if (!original) throw new ArgumentException("The Object you want to instantiate is null.");
            var srcGo = original as GameObject ?? (original as Component)?.gameObject;
            if (srcGo == null) { var o = (Object)CloneClass(original, new Dictionary<object, object>(ReferenceEqualityComparer.Instance)); o.name = original.name + "(Clone)"; return o; }

            var map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
            var pairs = new List<(Component src, Component dst)>();
            var root = CopyTree(srcGo, null, map, pairs);
            root.name = srcGo.name + "(Clone)";
            foreach (var (s, d) in pairs) CopyFields(s, d, map);
            if (parent != null) { root.transform.m_Parent = parent; parent.m_Children.Add(root.transform); }
            else root.m_Scene = Engine.ActiveScene;
            if (place) { root.transform.position = pos; root.transform.rotation = rot; }
            if (parent == null || parent.gameObject.m_InScene) Engine.Activate(root);
            return (Object)map[original];
        }

        static GameObject CopyTree(GameObject src, Transform parent, Dictionary<object, object> map, List<(Component, Component)> pairs)
        {
            var dst = new GameObject(src.name, false) { tag = src.tag, layer = src.layer };
            dst.m_Active = src.m_Active;
            if (src.transform.GetType() != typeof(Transform)) dst.AddComponent(src.transform.GetType());
            map[src] = dst;
            foreach (var c in src.m_Components)
            {
                if (c.m_Destroyed) continue;
                Component d = c is Transform ? dst.transform : (Component)Activator.CreateInstance(c.GetType(), true);
                if (!(c is Transform)) dst.Attach(d);
                map[c] = d;
                pairs.Add((c, d));
            }
            if (parent != null) { dst.transform.m_Parent = parent; parent.m_Children.Add(dst.transform); }
            foreach (var ch in src.transform.m_Children) CopyTree(ch.gameObject, dst.transform, map, pairs);
            return dst;
        }

        static void CopyFields(object src, object dst, Dictionary<object, object> map)
        {
            foreach (var f in Fields(src.GetType()))
                if (TryCopy(f.GetValue(src), f.FieldType, map, out var v)) f.SetValue(dst, v);
        }

        // false: a value the serializer leaves alone (the copy keeps its initializer value).
        static bool TryCopy(object v, Type declared, Dictionary<object, object> map, out object result)
        {
            result = v;
            if (v == null) return !declared.IsValueType;
            var t = v.GetType();
            if (t.IsPrimitive || t.IsEnum || v is string || t.IsValueType) return true;
            if (v is Object o) { result = map.TryGetValue(o, out var m) ? m : o; return true; }
            if (declared.IsInterface || declared.IsAbstract || declared == typeof(object)) return false;
            if (map.TryGetValue(v, out var done)) { result = done; return true; }
            if (v is Array a)
            {
                var na = Array.CreateInstance(t.GetElementType(), a.Length);
                map[v] = na;
                for (int i = 0; i < a.Length; i++) if (TryCopy(a.GetValue(i), t.GetElementType(), map, out var e)) na.SetValue(e, i);
                result = na; return true;
            }
            if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
            {
                var nl = (IList)Activator.CreateInstance(t);
                map[v] = nl;
                var et = t.GetGenericArguments()[0];
                foreach (var e in (IList)v) nl.Add(TryCopy(e, et, map, out var ne) ? ne : null);
                result = nl; return true;
            }
            if (v is Delegate || t.IsAbstract || (t.Namespace ?? "").StartsWith("System")) return false;
            // Any other class is deep-copied here whether or not it is marked [Serializable];
            // Unity's serializer copies fields only of classes marked so.
            result = CloneClass(v, map);
            return true;
        }

        static object CloneClass(object v, Dictionary<object, object> map)
        {
            var t = v.GetType();
            object n;
            try { n = Activator.CreateInstance(t, true); } catch (MissingMethodException) { n = RuntimeHelpers.GetUninitializedObject(t); }
            map[v] = n;
            CopyFields(v, n, map);
            return n;
        }
    }
}
