// Plain stand-in for the Unity engine: parser of the plain text prefab format (Resources.Load<GameObject>("X") reads X.prefab).
//
// # comment lines start with '#'; blank lines are skipped; indentation is 2 spaces per level
// GarageScreen inactive tag=Player layer=8   <- object line: name (may hold spaces), then optional flags
//   + Assets.Scripts.View.Menu.GarageScreenView   <- component: '+ ' and the type's full name, or its short name if
//                                                  only one Component type has it in the loaded assemblies
//     CoinLabel = @Top/Coin                  <- member: 'name = value' (any field or settable property), one level
//     Speed = 3.5                               deeper than its '+' line
//   Top                                      <- child object: one level deeper than its parent object line
//     Coin
//       + Text
//         text = 0 coins                     <- string: rest of the line, trimmed; "" is empty; \n is a new line
//
// Values by member type: int/float/double/bool/string; enum by name ('A|B' for flags); Vector2/Vector3/Color/any
// struct with a float constructor as (1, 2, 3); arrays and List<T> as [a, b, c] (split at top-level commas);
// null; references '@' (the root) or '@A/B' (descendant path from the root): the GameObject, its Transform
// (RectTransform), or its first component assignable to the member type.
// UnityEvent members (onClick, onValueChanged ...): 'Handler', 'Handler 1', 'Handler some text', several joined by ';'.
// Each adds a persistent listener whose target is the nearest component (the object itself, then its parents) with a
// public instance method Handler; the argument is converted to that method's single parameter type.
// The '+' line of an auto-added type ([RequireComponent]) reuses the component already added.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine.Events;

namespace UnityEngine
{
    internal static class PrefabParser
    {
        static readonly Dictionary<string, Type> s_Types = new Dictionary<string, Type>();
        static CultureInfo Inv => CultureInfo.InvariantCulture;

        internal static GameObject Parse(string file)
        {
            var lines = File.ReadAllLines(file);
            var stack = new List<GameObject>();   // object per indentation level
            var members = new List<(Component c, string text, int line)>();
            var listed = new HashSet<Component>();
            Component comp = null; int compIndent = -1;
            for (int i = 0; i < lines.Length; i++)
            {
                var raw = lines[i].TrimEnd();
                var text = raw.TrimStart();
                if (text.Length == 0 || text[0] == '#') continue;
                int sp = raw.Length - text.Length;
                string where = file + ":" + (i + 1) + ": ";
                if (sp % 2 != 0) throw new FormatException(where + "indentation must be 2 spaces per level");
                int level = sp / 2;
                if (text.StartsWith("+ "))
                {
                    if (level == 0 || level > stack.Count || stack[level - 1] == null) throw new FormatException(where + "component line without its object");
                    var go = stack[level - 1];
                    var type = FindType(text.Substring(2).Trim(), where);
                    comp = go.m_Components.FirstOrDefault(c => c.GetType() == type && !listed.Contains(c)) ?? go.AddComponent(type);
                    listed.Add(comp); compIndent = level;
                    continue;
                }
                if (comp != null && level == compIndent + 1) { members.Add((comp, text, i + 1)); continue; }
                comp = null;
                if (level > stack.Count || (level > 0 && stack[level - 1] == null)) throw new FormatException(where + "object line indented too deep");
                var words = text.Split(' ');
                int k = words.Length;
                while (k > 1 && (words[k - 1] == "inactive" || words[k - 1].StartsWith("tag=") || words[k - 1].StartsWith("layer="))) k--;
                var obj = new GameObject(string.Join(" ", words.Take(k)), false);
                foreach (var w in words.Skip(k))
                    if (w == "inactive") obj.m_Active = false;
                    else if (w.StartsWith("tag=")) obj.tag = w.Substring(4);
                    else obj.layer = int.Parse(w.Substring(6), Inv);
                if (level == 0 && stack.Count > 0) throw new FormatException(where + "a prefab has one root object");
                if (level > 0) { obj.transform.m_Parent = stack[level - 1].transform; stack[level - 1].transform.m_Children.Add(obj.transform); }
                stack.RemoveRange(level, stack.Count - level);
                stack.Add(obj);
            }
            if (stack.Count == 0) throw new FormatException(file + ": empty prefab");
            var root = stack[0];
            foreach (var (c, text, line) in members) SetMember(c, text, root, file + ":" + line + ": ");
            return root;
        }

        static Type FindType(string name, string where)
        {
            if (s_Types.TryGetValue(name, out var t)) return t;
            var all = AppDomain.CurrentDomain.GetAssemblies().SelectMany(a =>
            {
                try { return a.GetTypes(); } catch (ReflectionTypeLoadException e) { return e.Types.Where(x => x != null).ToArray(); }
            }).Where(x => typeof(Component).IsAssignableFrom(x) && !x.IsAbstract).ToArray();
            var found = all.Where(x => x.FullName == name).ToArray();
            if (found.Length == 0) found = all.Where(x => x.Name == name).ToArray();
            if (found.Length != 1) throw new FormatException(where + (found.Length == 0 ? "unknown component type " : "ambiguous short type name ") + name);
            return s_Types[name] = found[0];
        }

        static void SetMember(Component c, string text, GameObject root, string where)
        {
            int eq = text.IndexOf('=');
            if (eq <= 0) throw new FormatException(where + "expected 'member = value'");
            string name = text.Substring(0, eq).Trim(), value = text.Substring(eq + 1).Trim();
            FieldInfo f = null; PropertyInfo p = null;
            for (var t = c.GetType(); t != null && f == null && p == null; t = t.BaseType)
            {
                const BindingFlags bf = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
                f = t.GetField(name, bf);
                if (f == null) { p = t.GetProperty(name, bf); if (p != null && p.GetIndexParameters().Length > 0) p = null; }
            }
            if (f == null && p == null) throw new FormatException(where + c.GetType().Name + " has no member " + name);
            var mt = f?.FieldType ?? p.PropertyType;
            try
            {
                if (typeof(UnityEventBase).IsAssignableFrom(mt))
                {
                    var ev = (UnityEventBase)(f != null ? f.GetValue(c) : p.GetValue(c));
                    if (ev == null) { ev = (UnityEventBase)Activator.CreateInstance(mt); if (f != null) f.SetValue(c, ev); else p.SetValue(c, ev); }
                    foreach (var call in value.Split(';').Select(s => s.Trim()).Where(s => s.Length > 0)) AddListener(ev, c.gameObject, call, where);
                    return;
                }
                var v = Value(value, mt, root, where);
                if (f != null) f.SetValue(c, v);
                else if (p.CanWrite) p.SetValue(c, v);
                else throw new FormatException(where + name + " is read-only");
            }
            catch (Exception e) when (!(e is FormatException)) { throw new FormatException(where + name + ": " + e.Message, e); }
        }

        static void AddListener(UnityEventBase ev, GameObject go, string call, string where)
        {
            int s = call.IndexOf(' ');
            string method = s < 0 ? call : call.Substring(0, s), arg = s < 0 ? null : call.Substring(s + 1).Trim();
            for (var t = go.transform; t != null; t = t.parent)
                foreach (var c in t.gameObject.m_Components)
                {
                    var ms = c.GetType().GetMethods(BindingFlags.Instance | BindingFlags.Public).Where(m => m.Name == method).ToArray();
                    if (ms.Length == 0) continue;
                    object a = null;
                    if (arg != null)
                    {
                        var m1 = ms.FirstOrDefault(m => m.GetParameters().Length == 1) ?? throw new FormatException(where + method + " takes no argument");
                        a = Value(arg, m1.GetParameters()[0].ParameterType, null, where);
                    }
                    ev.AddPersistentListener(c, method, a);
                    return;
                }
            throw new FormatException(where + "no component on " + go.name + " or its parents has a public method " + method);
        }

        static object Value(string s, Type t, GameObject root, string where)
        {
            if (s == "null" && !t.IsValueType) return null;
            if (t == typeof(string)) return s == "\"\"" ? "" : s.Replace("\\n", "\n");
            if (t == typeof(bool)) return s == "1" || s.Equals("true", StringComparison.OrdinalIgnoreCase);
            if (t.IsEnum) return Enum.Parse(t, s.Replace('|', ','), true);
            if (t.IsPrimitive || t == typeof(decimal)) return Convert.ChangeType(s, t, Inv);
            if (s.StartsWith("@"))
            {
                var path = s.Substring(1).Trim();
                var go = path.Length == 0 ? root : root?.transform.Find(path)?.gameObject;
                if (go == null) throw new FormatException(where + "no object at " + s);
                if (t == typeof(GameObject)) return go;
                if (t.IsInstanceOfType(go.transform)) return go.transform;
                return go.GetComponent(t) ?? throw new FormatException(where + s + " has no " + t.Name);
            }
            if (t.IsArray || t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
            {
                var et = t.IsArray ? t.GetElementType() : t.GetGenericArguments()[0];
                if (!s.StartsWith("[") || !s.EndsWith("]")) throw new FormatException(where + "expected [a, b, ...]");
                var items = Split(s.Substring(1, s.Length - 2)).Select(x => Value(x, et, root, where)).ToArray();
                var list = (IList)Activator.CreateInstance(typeof(List<>).MakeGenericType(et));
                foreach (var x in items) list.Add(x);
                if (!t.IsArray) return list;
                var arr = Array.CreateInstance(et, items.Length);
                list.CopyTo(arr, 0);
                return arr;
            }
            if (t.IsValueType && s.StartsWith("(") && s.EndsWith(")"))
            {
                var nums = Split(s.Substring(1, s.Length - 2)).Select(x => (object)float.Parse(x, Inv)).ToArray();
                var ctor = t.GetConstructors().FirstOrDefault(ci => ci.GetParameters().Length == nums.Length && ci.GetParameters().All(pi => pi.ParameterType == typeof(float)));
                if (ctor == null) throw new FormatException(where + t.Name + " has no constructor of " + nums.Length + " floats");
                return ctor.Invoke(nums);
            }
            throw new FormatException(where + "cannot read '" + s + "' as " + t.Name);
        }

        static List<string> Split(string s)
        {
            var l = new List<string>();
            int depth = 0, start = 0;
            for (int i = 0; i < s.Length; i++)
            {
                if (s[i] == '(' || s[i] == '[') depth++;
                else if (s[i] == ')' || s[i] == ']') depth--;
                else if (s[i] == ',' && depth == 0) { l.Add(s.Substring(start, i - start).Trim()); start = i + 1; }
            }
            if (s.Trim().Length > 0) l.Add(s.Substring(start).Trim());
            return l;
        }
    }
}
