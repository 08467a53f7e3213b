// Stand-in for Unity's prefab and scene files (no such class in Unity): reads a view file
// (Resources/<path>.view) and builds its objects. Format, 2 spaces of indent a level:
//   Name[: Component, Component ...]     an object line (a leading ~ : the object starts inactive)
//     Component.field = value            a field line, for the object line above it
// Values: numbers, true/false, "text", enum names, (x, y[, z[, w]]), #rrggbb[aa], @path/of/names (from
// the root; @ = the root), @path.method (an NGUI EventDelegate: that object's public method, as a button's
// onClick list wires it), view:Prefab/X (another view, as a prefab), [a, b] (array or list), [n] (n blank
// placeholders), null. A public or [SerializeField] field of the game's components that the view leaves
// unset gets a blank placeholder: a child named after the field (with that component), a blank asset, an
// empty array or list; the placeholders are filled the same way, with a guard against cycles.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Reflection;
using System.Text;
using System.Text.RegularExpressions;

namespace UnityEngine
{
    public static class ViewReader
    {
        class Node
        {
            public string name;
            public bool inactive;
            public List<string> components = new List<string>();
            public List<(string component, string field, string value, int line)> fields = new List<(string, string, string, int)>();
            public List<Node> children = new List<Node>();
            public GameObject built;
        }

        static readonly Dictionary<string, GameObject> prefabs = new Dictionary<string, GameObject>();
        static readonly Dictionary<string, Type> types = new Dictionary<string, Type>();
        static readonly Regex fieldLine = new Regex(@"^(\w+)\.(\w+)\s*=\s*(.*)$");

        internal static void ClearCache() => prefabs.Clear();

        /// <summary>The prefab asset of Resources/&lt;path&gt;.view (its first root; built once, no life cycle); null without a file.</summary>
        internal static GameObject LoadPrefab(string path)
        {
            if (prefabs.TryGetValue(path, out GameObject cached))
                return cached;
            string file = Path.Combine(Resources.Root, path + ".view");
            if (!File.Exists(file))
                return null;
            List<Node> roots = Parse(file);
            foreach (Node r in roots)
                BuildObject(r, null);
            // Every root of the file is built and filled, but only the first is cached and
            // returned as the prefab, whereas a Unity prefab has exactly one root; the other roots
            // can be reached only through @ references in this file's field values.
            prefabs[path] = roots[0].built;
            foreach (Node r in roots)
                Fill(r, roots, r, file);
            return roots[0].built;
        }

        /// <summary>For the host: builds every root of the view file (path under the Resources folder, without
        /// ".view") as live scene objects, sets their fields, then runs their life cycle.</summary>
        public static void BuildScene(string path)
        {
            string file = Path.Combine(Resources.Root, path + ".view");
            List<Node> roots = Parse(file);
            var built = new List<GameObject>();
            foreach (Node r in roots)
                built.Add(BuildObject(r, null));
            foreach (Node r in roots)
                Fill(r, roots, r, file);
            Engine.MakeLive(built.ToArray());
        }

        #region Parsing and building
        static List<Node> Parse(string file)
        {
            var roots = new List<Node>();
            var stack = new List<Node>();
            string[] lines = File.ReadAllLines(file);
            for (int i = 0; i < lines.Length; i++)
            {
                string line = lines[i].TrimEnd();
                string text = line.TrimStart();
                if (text.Length == 0 || text.StartsWith("#"))
                    continue;
                int depth = (line.Length - text.Length) / 2;
                Match m = fieldLine.Match(text);
                if (m.Success)
                {
                    if (depth < 1 || depth > stack.Count)
                        throw new FormatException(file + ":" + (i + 1) + ": a field line must sit one level below its object");
                    stack[depth - 1].fields.Add((m.Groups[1].Value, m.Groups[2].Value, m.Groups[3].Value, i + 1));
                    continue;
                }
                if (depth > stack.Count)
                    throw new FormatException(file + ":" + (i + 1) + ": indented too deep");
                var node = new Node();
                int colon = text.IndexOf(':');
                string name = colon < 0 ? text : text.Substring(0, colon).Trim();
                if (colon >= 0)
                    foreach (string c in text.Substring(colon + 1).Split(','))
                        if (c.Trim().Length > 0)
                            node.components.Add(c.Trim());
                node.inactive = name.StartsWith("~");
                node.name = node.inactive ? name.Substring(1) : name;
                stack.RemoveRange(depth, stack.Count - depth);
                (depth == 0 ? roots : stack[depth - 1].children).Add(node);
                stack.Add(node);
            }
            if (roots.Count == 0)
                throw new FormatException(file + ": no object");
            return roots;
        }

        static GameObject BuildObject(Node n, Transform parent)
        {
            var g = new GameObject(n.name, true) { active = !n.inactive };
            g.transform.Link(parent);
            n.built = g;
            foreach (string c in n.components)
            {
                Type t = FindType(c) ?? throw new FormatException("view: no component type " + c);
                if (t != typeof(Transform))
                    g.AddComponentRaw(t);
            }
            AddRequired(g);
            foreach (Node child in n.children)
                BuildObject(child, g.transform);
            return g;
        }

        static void AddRequired(GameObject g)
        {
            foreach (Component c in g.components.ToArray())
                foreach (RequireComponent r in c.GetType().GetCustomAttributes(typeof(RequireComponent), true))
                    if (g.GetComponent(r.m_Type0) == null)
                        g.AddComponentRaw(r.m_Type0);
        }

        static Type FindType(string name)
        {
            if (types.TryGetValue(name, out Type found))
                return found;
            for (int attempt = 0; attempt < 2 && found == null; attempt++)
            {
                if (attempt == 1)
                    try { Assembly.Load("Game"); } catch (Exception) { }
                foreach (Assembly a in AppDomain.CurrentDomain.GetAssemblies())
                {
                    Type[] all;
                    try { all = a.GetTypes(); } catch (ReflectionTypeLoadException e) { all = e.Types; }
                    foreach (Type t in all)
                        if (t != null && t.Name == name && typeof(Component).IsAssignableFrom(t))
                            found = t;
                }
            }
            if (found != null)
                types[name] = found;
            return found;
        }
        #endregion

        #region Fields and values
        /// <summary>Sets the field lines of n and below, then gives placeholders to what is left unset.</summary>
        static void Fill(Node n, List<Node> roots, Node root, string file)
        {
            var set = new HashSet<(Component, string)>();
            void Apply(Node node)
            {
                foreach (var f in node.fields)
                {
                    string where = file + ":" + f.line + ": ";
                    Component c = null;
                    foreach (Component k in node.built.components)
                        for (Type t = k.GetType(); t != null && c == null; t = t.BaseType)
                            if (t.Name == f.component)
                                c = k;
                    if (c == null)
                        throw new FormatException(where + node.name + " has no " + f.component);
                    MemberInfo member = Member(c.GetType(), f.field) ?? throw new FormatException(where + f.component + " has no field " + f.field);
                    Type type = member is FieldInfo fi ? fi.FieldType : ((PropertyInfo)member).PropertyType;
                    object value = Value(f.value.Trim(), type, f.field, node.built, roots, root, where);
                    if (member is FieldInfo field)
                        field.SetValue(c, value);
                    else
                        ((PropertyInfo)member).SetValue(c, value);
                    set.Add((c, f.field));
                }
                foreach (Node child in node.children)
                    Apply(child);
            }
            Apply(n);
            foreach (Component c in n.built.GetComponentsInChildren<Component>(true))
                Placeholders(c, set, new List<Type>());
        }

        static MemberInfo Member(Type type, string name)
        {
            for (Type t = type; t != null; t = t.BaseType)
            {
                const BindingFlags flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
                if (t.GetField(name, flags) is FieldInfo f)
                    return f;
                if (t.GetProperty(name, flags) is PropertyInfo p && p.CanWrite)
                    return p;
            }
            return null;
        }

        static object Value(string s, Type type, string field, GameObject self, List<Node> roots, Node root, string where)
        {
            if (s == "null")
                return null;
            if (s.StartsWith("["))
            {
                bool array = type.IsArray;
                Type element = array ? type.GetElementType() : type.GetGenericArguments()[0];
                var items = new List<object>();
                string inner = s.Substring(1, s.Length - 2).Trim();
                if (int.TryParse(inner, out int count) && IsAsset(element))
                    for (int i = 0; i < count; i++)
                        items.Add(Placeholder(element, self, field + i, new HashSet<(Component, string)>(), new List<Type>()));
                else if (inner.Length > 0)
                    foreach (string part in Split(inner))
                        items.Add(Value(part.Trim(), element, field, self, roots, root, where));
                IList list = array ? Array.CreateInstance(element, items.Count) : (IList)Activator.CreateInstance(type);
                for (int i = 0; i < items.Count; i++)
                    if (array)
                        list[i] = items[i];
                    else
                        list.Add(items[i]);
                return list;
            }
            if (s.StartsWith("\""))
                return Regex.Unescape(s.Substring(1, s.Length - 2));
            if (s.StartsWith("@") && type == typeof(EventDelegate))
            {
                int dot = s.LastIndexOf('.');
                string method = s.Substring(dot + 1);
                var on = (GameObject)Value(s.Substring(0, dot), typeof(GameObject), field, self, roots, root, where);
                foreach (MonoBehaviour m in on.GetComponents<MonoBehaviour>())
                    if (m.GetType().GetMethod(method, Type.EmptyTypes) != null)
                        return new EventDelegate(m, method);
                throw new FormatException(where + on.name + " has no public method " + method + "()");
            }
            if (s.StartsWith("@"))
            {
                Transform t = root.built.transform;
                string path = s.Substring(1).Trim('/');
                if (path.Length > 0)
                {
                    Transform found = t.Find(path);
                    foreach (Node r in roots)
                        if (found == null && (path + "/").StartsWith(r.name + "/"))
                            found = path == r.name ? r.built.transform : r.built.transform.Find(path.Substring(r.name.Length + 1));
                    t = found ?? throw new FormatException(where + "no object " + s);
                }
                return Adapt(t.gameObject, type, where);
            }
            if (s.StartsWith("view:"))
                return Adapt(LoadPrefab(s.Substring(5).Trim()) ?? throw new FormatException(where + "no view " + s), type, where);
            if (s.StartsWith("#"))
            {
                string hex = s.Substring(1);
                var c = new float[4] { 0f, 0f, 0f, 1f };
                for (int i = 0; i < hex.Length / 2 && i < 4; i++)
                    c[i] = int.Parse(hex.Substring(2 * i, 2), NumberStyles.HexNumber) / 255f;
                return Activator.CreateInstance(type, c[0], c[1], c[2], c[3]);
            }
            if (s.StartsWith("("))
            {
                var args = new List<object>();
                foreach (string part in s.Substring(1, s.Length - 2).Split(','))
                    args.Add(float.Parse(part.Trim(), CultureInfo.InvariantCulture));
                return Activator.CreateInstance(type, args.ToArray());
            }
            if (type.IsEnum)
                return Enum.Parse(type, s);
            return Convert.ChangeType(s, type, CultureInfo.InvariantCulture);
        }

        /// <summary>Splits at the commas that are not inside quotes, brackets or parentheses.</summary>
        static List<string> Split(string s)
        {
            var parts = new List<string>();
            int depth = 0, start = 0;
            bool quoted = false;
            for (int i = 0; i < s.Length; i++)
            {
                char ch = s[i];
                if (ch == '"' && (i == 0 || s[i - 1] != '\\'))
                    quoted = !quoted;
                else if (!quoted && (ch == '[' || ch == '('))
                    depth++;
                else if (!quoted && (ch == ']' || ch == ')'))
                    depth--;
                else if (!quoted && depth == 0 && ch == ',')
                {
                    parts.Add(s.Substring(start, i - start));
                    start = i + 1;
                }
            }
            parts.Add(s.Substring(start));
            return parts;
        }

        static object Adapt(GameObject g, Type type, string where)
        {
            if (type.IsAssignableFrom(typeof(GameObject)))
                return g;
            return g.GetComponent(type) ?? throw new FormatException(where + g.name + " has no " + type.Name);
        }
        #endregion

        #region Placeholders
        static bool IsAsset(Type t) => typeof(Object).IsAssignableFrom(t) && t != typeof(Object) && !t.IsAbstract;

        /// <summary>Blank values for c's unset public or [SerializeField] fields declared by the game's own types.</summary>
        static void Placeholders(Component c, HashSet<(Component, string)> set, List<Type> chain)
        {
            for (Type t = c.GetType(); t != null && t.Assembly != typeof(Object).Assembly; t = t.BaseType)
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (!Object.IsSerialized(f) || set.Contains((c, f.Name)) || f.GetValue(c) != null)
                        continue;
                    // Unity leaves an unset object reference null, but this view reader puts a
                    // child object or a blank asset there. An unset array or list becomes empty,
                    // as in Unity. A field whose type is already in the chain, or that is reached
                    // when the chain holds four types, stays null.
                    Type ft = f.FieldType;
                    if (ft.IsArray)
                        f.SetValue(c, Array.CreateInstance(ft.GetElementType(), 0));
                    else if (ft.IsGenericType && ft.GetGenericTypeDefinition() == typeof(List<>))
                        f.SetValue(c, Activator.CreateInstance(ft));
                    else if (IsAsset(ft) && !chain.Contains(ft) && chain.Count < 4)
                        f.SetValue(c, Placeholder(ft, c.gameObject, f.Name, set, chain));
                }
        }

        /// <summary>A child named after the field for a GameObject or a component, else a blank asset.</summary>
        static object Placeholder(Type type, GameObject owner, string name, HashSet<(Component, string)> set, List<Type> chain)
        {
            if (type != typeof(GameObject) && !typeof(Component).IsAssignableFrom(type))
                return Resources.Blank(type, name);
            var g = new GameObject(name, true);
            g.transform.Link(owner.transform);
            if (type == typeof(GameObject))
                return g;
            if (type == typeof(Transform))
                return g.transform;
            Component c = g.AddComponentRaw(type);
            AddRequired(g);
            foreach (Component k in g.components)
                Placeholders(k, set, new List<Type>(chain) { type });
            return c;
        }
        #endregion
    }
}
