// Stand-in for UnityEngine.Object: the base of every engine object. A destroyed object compares equal
// to null and is false as a bool; Instantiate clones a whole hierarchy, Destroy waits for the frame's end.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        static int lastId;
        int id = ++lastId;
        string objectName = "";
        internal bool destroyed;
        internal bool doomed;   // Destroy was called; gone at the frame's end

        /// <summary>A component's name is its GameObject's name.</summary>
        public string name
        {
            get { return this is Component c && c.gameObject is GameObject g ? g.objectName : objectName; }
            set { if (this is Component c && c.gameObject is GameObject g) g.objectName = value; else objectName = value; }
        }

        public int GetInstanceID() => id;

        public static bool operator ==(Object a, Object b)
        {
            bool aNull = (object)a == null || a.destroyed, bNull = (object)b == null || b.destroyed;
            return aNull || bNull ? aNull && bNull : ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b) => !(a == b);

        public static implicit operator bool(Object o) => o != null;

        public override bool Equals(object other) => other is Object o ? this == o : other == null && destroyed;

        public override int GetHashCode() => id;

        public override string ToString() => name + " (" + GetType().FullName + ")";

        #region Instantiate / Destroy
        /// <summary>A live copy at the root, placed where the original is; its Awake/OnEnable run before it returns.
        /// Throws ArgumentException for null.</summary>
        public static Object Instantiate(Object original) => Clone(original);

        public static T Instantiate<T>(T original) where T : Object => (T)Clone(original);

        /// <summary>Removed at the end of the frame (a component alone, or a GameObject with its children); null is ignored.</summary>
        public static void Destroy(Object obj) => Engine.Destroy(obj, false);

        public static void DestroyImmediate(Object obj) => Engine.Destroy(obj, true);

        /// <summary>Keeps the object's root through single scene loads.</summary>
        public static void DontDestroyOnLoad(Object target)
        {
            // A GameObject below the root marks its whole root to be kept here. Unity applies
            // DontDestroyOnLoad only to root objects and merely warns for others.
            GameObject g = target as GameObject ?? (target as Component)?.gameObject;
            if (g != null)
                g.transform.root.gameObject.keep = true;
        }

        public static T FindObjectOfType<T>() where T : Object
        {
            T[] all = FindObjectsOfType<T>();
            return all.Length > 0 ? all[0] : null;
        }

        /// <summary>Every active object of type T in the scene (components of active objects, or active GameObjects);
        /// with includeInactive, those of inactive objects too.</summary>
        public static T[] FindObjectsOfType<T>(bool includeInactive = false) where T : Object
        {
            var found = new List<T>();
            foreach (GameObject g in Engine.objects)
            {
                if (g.destroyed || !g.activeInHierarchy && !includeInactive)
                    continue;
                if (g is T tg)
                    found.Add(tg);
                foreach (Component c in g.components)
                    if (c is T t)
                        found.Add(t);
            }
            return found.ToArray();
        }

        static Object Clone(Object original)
        {
            if (original == null)
                throw new ArgumentException("The Object you want to instantiate is null.");
            GameObject source = original as GameObject ?? (original as Component)?.gameObject;
            if (source == null)
            {
                // An object outside any hierarchy gets a shallow copy here, so its lists, arrays
                // and nested objects are shared with the original. Unity copies such an object
                // through serialization instead.
                Object copy = (Object)original.MemberwiseClone();
                copy.id = ++lastId;
                copy.name = original.name + "(Clone)";
                return copy;
            }
            var map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
            GameObject root = CloneTree(source, map);
            root.name = source.name + "(Clone)";
            foreach (var pair in new List<KeyValuePair<object, object>>(map))
                if (pair.Key is Component from && !(from is Transform))
                    CopyFields(from, pair.Value, from.GetType(), map, 0);
            root.transform.localPosition = source.transform.position;
            root.transform.localRotation = source.transform.rotation;
            Engine.MakeLive(root);
            return (Object)map[original];
        }

        static GameObject CloneTree(GameObject source, Dictionary<object, object> map)
        {
            var g = new GameObject(source.name, true) { tag = source.tag, active = source.active };
            map[source] = g;
            map[source.transform] = g.transform;
            g.transform.localPosition = source.transform.localPosition;
            g.transform.localRotation = source.transform.localRotation;
            g.transform.localScale = source.transform.localScale;
            foreach (Component c in source.components)
                if (!(c is Transform))
                {
                    Component copy = g.AddComponentRaw(c.GetType());
                    if (c is Behaviour b)
                        ((Behaviour)copy).enabledValue = b.enabledValue;
                    map[c] = copy;
                }
            foreach (Transform child in source.transform.children)
                CloneTree(child.gameObject, map).transform.Link(g.transform);
            return g;
        }

        /// <summary>Copies what Unity would serialize: all of an engine type's own state, a script's public or
        /// [SerializeField] fields. References into the cloned hierarchy point into the clone.</summary>
        static void CopyFields(object from, object to, Type type, Dictionary<object, object> map, int depth)
        {
            for (Type t = type; t != null && t != typeof(Component) && t != typeof(Behaviour) && t != typeof(MonoBehaviour) && t != typeof(object); t = t.BaseType)
            {
                bool engine = t.Namespace != null && t.Namespace.StartsWith("UnityEngine");
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (f.IsInitOnly || !engine && !IsSerialized(f))
                        continue;
                    if (CopyValue(f.GetValue(from), map, depth, out object value))
                        f.SetValue(to, value);
                }
            }
        }

        internal static bool IsSerialized(FieldInfo f) =>
            !f.IsInitOnly && (f.IsPublic && !f.IsDefined(typeof(NonSerializedAttribute), false) || f.IsDefined(typeof(SerializeField), false));

        static bool CopyValue(object v, Dictionary<object, object> map, int depth, out object copy)
        {
            copy = v;
            // A null field stays null in the copy. Unity's serializer fills a null field of a
            // serializable class with a new instance.
            if (v == null || v is string || v.GetType().IsValueType)
                return true;
            if (v is Object o)
            {
                if (map.TryGetValue(o, out object mapped))
                    copy = mapped;
                return true;
            }
            if (v is Array a)
            {
                Array na = Array.CreateInstance(a.GetType().GetElementType(), a.Length);
                for (int i = 0; i < a.Length; i++)
                    if (CopyValue(a.GetValue(i), map, depth, out object e))
                        na.SetValue(e, i);
                copy = na;
                return true;
            }
            Type t = v.GetType();
            if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
            {
                var nl = (IList)Activator.CreateInstance(t);
                foreach (object item in (IList)v)
                    nl.Add(CopyValue(item, map, depth, out object e) ? e : null);
                copy = nl;
                return true;
            }
            // Nesting stops after seven levels here, while Unity allows ten. Beyond that limit the
            // value is not copied. The new object takes the value's runtime type, whereas Unity
            // serializes by the field's declared type.
            if (depth < 7 && t.IsDefined(typeof(SerializableAttribute), false) && !typeof(Delegate).IsAssignableFrom(t) && t.GetConstructor(Type.EmptyTypes) != null)
            {
                copy = Activator.CreateInstance(t);
                CopyFields(v, copy, t, map, depth + 1);
                return true;
            }
            return false;
        }
        #endregion
    }
}
