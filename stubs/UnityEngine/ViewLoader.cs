// Stand-in for Unity's prefab asset loading (Unity engine): reads a view file (plain-text prefab) into a
// GameObject template that is not in the scene. Format: one object per line, children indented 2 spaces,
// " @Layer", then " : " and components "Type(field=value, ...)". A wrong view throws.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Reflection;
using System.Text;

namespace UnityEngine
{
    internal static class ViewLoader
    {
        static readonly Dictionary<string, Type> s_types = new Dictionary<string, Type>();

        sealed class PendingValue
        {
            public Component Target;
            public string Field, Value;
            public int Line;
        }

        internal static GameObject Load(string file)
        {
            string[] lines = File.ReadAllLines(file, Encoding.UTF8);
            var stack = new List<GameObject>();   // current ancestors by depth
            var order = new List<GameObject>();   // depth-first order, for @name references
            var values = new List<PendingValue>();
            GameObject top = null;

            for (int i = 0; i < lines.Length; i++)
            {
                string raw = lines[i].TrimEnd();
                int lineNo = i + 1;
                string trimmed = raw.TrimStart(' ');
                if (trimmed.Length == 0 || trimmed.StartsWith("#")) continue;
                int indent = raw.Length - trimmed.Length;
                if (indent % 2 != 0) throw Error(file, lineNo, "indentation must be a multiple of 2 spaces");
                int depth = indent / 2;
                if (depth > stack.Count || (depth == 0 && top != null))
                    throw Error(file, lineNo, depth == 0 ? "a view has exactly one top object" : "indented too far");

                string head = trimmed, components = null;
                int sep = trimmed.IndexOf(" : ", StringComparison.Ordinal);
                if (sep >= 0)
                {
                    head = trimmed.Substring(0, sep);
                    components = trimmed.Substring(sep + 3).Trim();
                }

                string layerName = null;
                int at = head.LastIndexOf(" @", StringComparison.Ordinal);
                if (at >= 0) { layerName = head.Substring(at + 2).Trim(); head = head.Substring(0, at); }
                string name = head.Trim();
                if (name.Length == 0) throw Error(file, lineNo, "object without a name");

                var go = new GameObject(name, true);
                if (depth > 0)
                {
                    GameObject parent = stack[depth - 1];
                    go.m_transform.m_parent = parent.m_transform;
                    parent.m_transform.m_children.Add(go.m_transform);
                    go.layer = parent.layer;
                }
                else top = go;
                if (layerName != null)
                {
                    int layer = LayerMask.NameToLayer(layerName);
                    if (layer < 0) throw Error(file, lineNo, "unknown layer '" + layerName + "'");
                    go.layer = layer;
                }
                stack.RemoveRange(depth, stack.Count - depth);
                stack.Add(go);
                order.Add(go);

                if (components != null)
                    foreach (string spec in SplitTopLevel(components))
                        AddComponent(go, spec.Trim(), file, lineNo, values);
            }
            if (top == null) throw Error(file, 0, "empty view");

            foreach (PendingValue v in values) SetValue(v, order, file);
            return top;
        }

        static void AddComponent(GameObject go, string spec, string file, int line, List<PendingValue> values)
        {
            string typeName = spec, args = null;
            int open = spec.IndexOf('(');
            if (open >= 0)
            {
                if (!spec.EndsWith(")")) throw Error(file, line, "missing ')' in '" + spec + "'");
                typeName = spec.Substring(0, open).Trim();
                args = spec.Substring(open + 1, spec.Length - open - 2);
            }
            Type type = FindType(typeName) ?? throw Error(file, line, "unknown component type '" + typeName + "'");
            Component c = World.AddComponent(go, type);
            if (args == null) return;
            foreach (string assignment in SplitTopLevel(args))
            {
                int eq = assignment.IndexOf('=');
                if (eq < 0) throw Error(file, line, "expected field=value in '" + assignment.Trim() + "'");
                values.Add(new PendingValue { Target = c, Field = assignment.Substring(0, eq).Trim(), Value = assignment.Substring(eq + 1).Trim(), Line = line });
            }
        }

        // A component type by simple or full name in any loaded assembly.
        static Type FindType(string name)
        {
            if (s_types.TryGetValue(name, out Type found) && found != null) return found;
            foreach (Assembly asm in AppDomain.CurrentDomain.GetAssemblies())
                foreach (Type t in asm.GetTypes())
                    if ((t.Name == name || t.FullName == name) && typeof(Component).IsAssignableFrom(t) && !t.IsAbstract)
                    {
                        if (found == null || t.FullName == name) found = t;
                    }
            s_types[name] = found;
            return found;
        }

        // A public field, else a public settable property.
        static void SetValue(PendingValue v, List<GameObject> order, string file)
        {
            Type type = v.Target.GetType();
            // Only public members can be set from a view, whereas a Unity prefab also stores
            // private fields marked SerializeField.
            FieldInfo field = type.GetField(v.Field, BindingFlags.Instance | BindingFlags.Public);
            PropertyInfo property = field == null ? type.GetProperty(v.Field, BindingFlags.Instance | BindingFlags.Public) : null;
            if (field == null && (property == null || property.SetMethod == null || !property.SetMethod.IsPublic))
                throw Error(file, v.Line, "no public field or settable property '" + v.Field + "' on " + type.Name);
            Type valueType = field?.FieldType ?? property.PropertyType;
            object value;
            try { value = Convert(v.Value, valueType, order); }
            catch (Exception e)
            {
                throw Error(file, v.Line, "bad value '" + v.Value + "' for " + type.Name + "." + v.Field + ": " + e.Message);
            }
            if (field != null) field.SetValue(v.Target, value);
            else property.SetValue(v.Target, value);
        }

        static object Convert(string text, Type type, List<GameObject> order)
        {
            if (text.StartsWith("@"))
            {
                string refName = text.Substring(1).Trim();
                GameObject go = order.Find(g => g.name == refName);
                if (go == null) throw new FormatException("no object named '" + refName + "' in this view");
                if (type.IsAssignableFrom(typeof(GameObject))) return go;
                if (typeof(Component).IsAssignableFrom(type))
                    return (object)go.GetComponent(type) ?? throw new FormatException("'" + refName + "' has no " + type.Name);
                throw new FormatException("a reference cannot go into a field of type " + type.Name);
            }
            if (type == typeof(string))
            {
                if (!text.StartsWith("\"") || !text.EndsWith("\"") || text.Length < 2) throw new FormatException("strings are quoted");
                return text.Substring(1, text.Length - 2).Replace("\\n", "\n");
            }
            if (type == typeof(bool)) return bool.Parse(text);
            if (type.IsEnum) return Enum.Parse(type, text);
            if (type.IsPrimitive) return System.Convert.ChangeType(text, type, CultureInfo.InvariantCulture);
            // Unlike a Unity prefab, which can hold vectors, colours, arrays, lists and
            // serializable classes, a view can only set strings, bools, enums, primitive numbers
            // and references to objects in the same view.
            throw new FormatException("values of type " + type.Name + " cannot be written in a view");
        }

        // Splits on commas outside parentheses and quoted strings.
        static List<string> SplitTopLevel(string s)
        {
            var parts = new List<string>();
            int depth = 0, start = 0;
            bool quoted = false;
            for (int i = 0; i < s.Length; i++)
            {
                char c = s[i];
                if (c == '"') quoted = !quoted;
                else if (quoted) continue;
                else if (c == '(') depth++;
                else if (c == ')') depth--;
                else if (c == ',' && depth == 0)
                {
                    parts.Add(s.Substring(start, i - start));
                    start = i + 1;
                }
            }
            parts.Add(s.Substring(start));
            return parts;
        }

        static Exception Error(string file, int line, string message)
            => new InvalidDataException(file + ":" + line + ": " + message);
    }
}
