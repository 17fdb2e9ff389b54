// Stand-in for Unity's Resources and TextAsset (not the engine): files under <program>/Resources. TextAsset from <path>.<any extension>;
// GameObject from <path>.prefab (one component type name per line, made a prefab asset); a component type from that prefab;
// Sprite, Texture2D, Font, AudioClip and other art: a blank placeholder named after the path. LoadAll: one placeholder per file of
// the folder <path>, or per line of the file <path>.<ext> (a sprite sheet listing its sprite names).
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public class TextAsset : Object
    {
        public TextAsset(string text) { this.text = text; }
        public string text { get; }
        public override string ToString() => text;
    }

    public static class Resources
    {
        internal static readonly Dictionary<string, Object> cache = new Dictionary<string, Object>();
        static string Root => Path.Combine(AppContext.BaseDirectory, "Resources");

        public static T Load<T>(string path) where T : Object => Load(path, typeof(T)) as T;
        public static Object Load(string path) => Load(path, typeof(Object));

        public static Object Load(string path, Type type)
        {
            // An untyped load gives only a prefab, or a TextAsset read from any other file of that
            // name, and never a sprite or other art; Unity returns whatever asset is stored at the
            // path.
            if (type == typeof(Object)) return (Object)Prefab(path) ?? Text(path);
            if (type == typeof(TextAsset)) return Text(path);
            if (type == typeof(GameObject)) return Prefab(path);
            if (typeof(Component).IsAssignableFrom(type))
                return (Prefab(path) ?? (GameObject)Cached("prefab:" + path, () => Build(Leaf(path), new[] { type }))).GetComponent(type);
            // Art types always get a placeholder, even when no file exists at the path, where
            // Unity returns null.
            return Cached(type.Name + ":" + path, () => Placeholder(type, Leaf(path)));
        }

        public static T[] LoadAll<T>(string path) where T : Object
        {
            var dir = Path.Combine(Root, path);
            IEnumerable<string> names = Directory.Exists(dir) ? Directory.GetFiles(dir).Select(Path.GetFileNameWithoutExtension).Distinct()
                : File(path) is string f ? System.IO.File.ReadAllLines(f).Select(l => l.Trim()).Where(l => l.Length > 0) : Enumerable.Empty<string>();
            return names.Select(n => (T)Cached(typeof(T).Name + ":" + path + "/" + n, () => Placeholder(typeof(T), n))).ToArray();
        }

        static string Leaf(string path) => path.TrimEnd('/').Split('/').Last();
        static Object Cached(string key, Func<Object> make) => cache.TryGetValue(key, out var o) && o != null ? o : cache[key] = make();

        static Object Placeholder(Type type, string name)
        {
            var o = (Object)Activator.CreateInstance(type, true);
            o.name = name;
            return o;
        }

        static string File(string path)
        {
            var full = Path.Combine(Root, path);
            var dir = Path.GetDirectoryName(full);
            if (!Directory.Exists(dir)) return null;
            return Directory.GetFiles(dir, Path.GetFileName(full) + ".*").FirstOrDefault(f => Path.GetFileNameWithoutExtension(f) == Path.GetFileName(full) && !f.EndsWith(".prefab"));
        }

        static TextAsset Text(string path)
        {
            var f = File(path);
            return f == null ? null : (TextAsset)Cached("text:" + path, () => new TextAsset(System.IO.File.ReadAllText(f)) { name = Leaf(path) });
        }

        static GameObject Prefab(string path)
        {
            var f = Path.Combine(Root, path + ".prefab");
            if (!System.IO.File.Exists(f)) return null;
            return (GameObject)Cached("prefab:" + path, () =>
            {
                var types = System.IO.File.ReadAllLines(f).Select(l => l.Trim()).Where(l => l.Length > 0 && !l.StartsWith("#")).Select(FindType).Where(t => t != null);
                return Host.MakePrefab(Build(Leaf(path), types));
            });
        }

        static GameObject Build(string name, IEnumerable<Type> types)
        {
            Host.suspend++;
            try
            {
                var go = new GameObject(name);
                Host.MakePrefab(go);
                foreach (var t in types) if (go.GetComponent(t) == null) go.AddComponent(t);
                return go;
            }
            finally { Host.suspend--; }
        }

        static Type FindType(string name)
        {
            var t = AppDomain.CurrentDomain.GetAssemblies().SelectMany(a => { try { return a.GetTypes(); } catch { return new Type[0]; } })
                .FirstOrDefault(x => typeof(Component).IsAssignableFrom(x) && (x.FullName == name || x.Name == name));
            if (t == null) Debug.LogError("Prefab component type not found: " + name);
            return t;
        }
    }
}
