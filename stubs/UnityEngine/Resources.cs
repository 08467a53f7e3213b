// Stand-in for UnityEngine.Resources: loads from the folder the RESOURCES_PATH setting names (default:
// Resources/ next to the program). A GameObject is the prefab read from <path>.view, a TextAsset the
// text of the file <path>.<any extension but view>; sprites, textures, clips, materials ... are blank
// placeholders with the asked name (there is no art); nothing behind the path gives null.
using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
    public static class Resources
    {
        static readonly Dictionary<(string, Type), Object> cache = new Dictionary<(string, Type), Object>();

        internal static string Root
        {
            get
            {
                string p = Environment.GetEnvironmentVariable("RESOURCES_PATH");
                return Path.GetFullPath(string.IsNullOrEmpty(p) ? Path.Combine(AppContext.BaseDirectory, "Resources") : p);
            }
        }

        public static Object Load(string path) => Load(path, typeof(Object));

        public static T Load<T>(string path) where T : Object => Load(path, typeof(T)) as T;

        public static Object Load(string path, Type systemTypeInstance)
        {
            Type type = systemTypeInstance;
            if (cache.TryGetValue((path, type), out Object hit) && hit != null)
                return hit;
            Object found = null;
            if (type == typeof(GameObject) || type == typeof(Object) || typeof(Component).IsAssignableFrom(type))
            {
                GameObject prefab = ViewReader.LoadPrefab(path);
                found = prefab == null || type == typeof(GameObject) || type == typeof(Object) ? prefab : prefab.GetComponent(type);
            }
            if (found == null && (type == typeof(TextAsset) || type == typeof(Object)))
            {
                string file = TextFile(path);
                if (file != null)
                    found = new TextAsset(File.ReadAllText(file)) { name = Path.GetFileName(path) };
            }
            else if (found == null && type != typeof(Object) && typeof(Object).IsAssignableFrom(type) && !typeof(Component).IsAssignableFrom(type) && type != typeof(GameObject))
                found = Blank(type, Path.GetFileName(path));
            cache[(path, type)] = found;
            return found;
        }

        static string TextFile(string path)
        {
            string full = Path.Combine(Root, path);
            string dir = Path.GetDirectoryName(full);
            if (!Directory.Exists(dir))
                return null;
            foreach (string f in Directory.GetFiles(dir, Path.GetFileName(full) + ".*"))
                if (Path.GetFileNameWithoutExtension(f) == Path.GetFileName(full) && Path.GetExtension(f) != ".view")
                    return f;
            return null;
        }

        /// <summary>A blank asset of that type (a sprite, texture, clip ...) named as asked.</summary>
        internal static Object Blank(Type type, string name)
        {
            Object o;
            try
            {
                o = (Object)Activator.CreateInstance(type, true);
            }
            catch (MissingMethodException)
            {
                o = (Object)RuntimeHelpers.GetUninitializedObject(type);
            }
            o.name = name;
            return o;
        }

        internal static void Clear()
        {
            cache.Clear();
            ViewReader.ClearCache();
        }
    }
}
