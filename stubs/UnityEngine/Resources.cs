// Stand-in for UnityEngine.Resources: loads from the folder the RESOURCES_PATH setting names (default:
// Resources/ next to the program). A GameObject is the prefab read from <path>.view, a TextAsset the
// text of the file <path>.<any extension but view>; nothing behind the path gives null. Art (a texture)
// is a blank placeholder with the asked name: there is none.
using System;
using System.IO;

namespace UnityEngine
{
    public static class Resources
    {
        internal static string Root
        {
            get
            {
                string p = Environment.GetEnvironmentVariable("RESOURCES_PATH");
                return Path.GetFullPath(string.IsNullOrEmpty(p) ? Path.Combine(AppContext.BaseDirectory, "Resources") : p);
            }
        }

        public static T Load<T>(string path) where T : Object => Load(path, typeof(T)) as T;

        public static Object Load(string path, Type systemTypeInstance)
        {
            if (systemTypeInstance == typeof(GameObject))
                return ViewReader.LoadPrefab(path);
            if (systemTypeInstance != typeof(TextAsset))
                return Blank(systemTypeInstance, Path.GetFileName(path));
            string file = TextFile(path);
            return file == null ? null : new TextAsset(File.ReadAllText(file)) { name = Path.GetFileName(path) };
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

        /// <summary>A blank asset of that type (a texture, sprite, clip ...) named as asked.</summary>
        internal static Object Blank(Type type, string name)
        {
            var o = (Object)Activator.CreateInstance(type, true);
            o.name = name;
            return o;
        }
    }
}
