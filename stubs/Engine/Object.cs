// Stand-in for Unity's UnityEngine.Object (not the engine): name, fake null, Instantiate (hierarchy clone), Destroy, DontDestroyOnLoad, FindObject(s)OfType.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        [NonSerialized] internal bool destroyed;
        [NonSerialized] string m_Name;

        public virtual string name { get => m_Name; set => m_Name = value; }
        public override string ToString() => destroyed ? "null" : name + " (" + GetType().FullName + ")";

        static bool IsNull(Object o) => o is null || o.destroyed;
        public static bool operator ==(Object a, Object b) { bool an = IsNull(a), bn = IsNull(b); return an || bn ? an && bn : ReferenceEquals(a, b); }
        public static bool operator !=(Object a, Object b) => !(a == b);
        public static implicit operator bool(Object o) => !IsNull(o);

        public static void Destroy(Object obj) => Destroy(obj, 0f);
        public static void Destroy(Object obj, float t) { if (!IsNull(obj)) Host.destroyQueue.Add((obj, Host.time + t)); }

        public static void DontDestroyOnLoad(Object target)
        {
            var go = target as GameObject ?? (target as Component)?.gameObject;
            if (go != null) go.transform.root.gameObject.kept = true;
        }

        public static T FindObjectOfType<T>() where T : Object => FindObjectsOfType<T>().FirstOrDefault();
        public static T[] FindObjectsOfType<T>() where T : Object => Find(typeof(T)).Cast<T>().ToArray();
        static IEnumerable<Object> Find(Type t)
        {
            foreach (var go in Host.Objects())
            {
                if (!go.activeInHierarchy) continue;
                if (t.IsInstanceOfType(go)) yield return go;
                foreach (var c in go.comps.ToArray()) if (t.IsInstanceOfType(c) && !c.destroyed) yield return c;
            }
        }

        public static T Instantiate<T>(T original) where T : Object => Cloner.Instantiate(original, null, false, null);
        public static T Instantiate<T>(T original, Transform parent, bool worldPositionStays) where T : Object => Cloner.Instantiate(original, parent, worldPositionStays, null);
        /// <summary>
        /// The rotation argument is ignored, so the clone keeps the original's rotation. Unity
        /// applies the rotation that is passed.
        /// </summary>
        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object => Cloner.Instantiate(original, null, false, position);
        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation, Transform parent) where T : Object => Cloner.Instantiate(original, parent, false, position);
    }

    // Clones a GameObject hierarchy the way Unity copies serialized data: new components, serialized fields copied, references into the source remapped.
    static class Cloner
    {
        static readonly Assembly Engine = typeof(Object).Assembly;

        internal static T Instantiate<T>(T original, Transform parent, bool worldStays, Vector3? pos) where T : Object
        {
            GameObject src = original as GameObject ?? (original as Component)?.gameObject;
            // Any Object that is neither a GameObject nor a Component also lands here and throws.
            // Unity can also clone other Object types, such as ScriptableObject.
            if (src == null) throw new ArgumentException("The Object you want to instantiate is null.");
            var map = new Dictionary<Object, Object>();
            GameObject root;
            Host.suspend++;
            try
            {
                root = Make(src, map);
                foreach (var kv in map.ToList()) if (kv.Key is Component c) CopyFields(c, kv.Value, c.GetType(), map);
                root.name = src.name + "(Clone)";
                var rt = root.transform;
                if (parent != null) rt.SetParent(parent, false);
                if (pos.HasValue) rt.position = pos.Value;
                else if (parent == null || worldStays) rt.position = src.transform.position;
            }
            finally { Host.suspend--; }
            Host.WakeTree(root);
            return (T)map[original];
        }

        static GameObject Make(GameObject s, Dictionary<Object, Object> map)
        {
            var g = new GameObject(s.name);
            g.m_Active = s.m_Active; g.tag = s.tag;
            map[s] = g;
            foreach (var c in s.comps)
            {
                Component d;
                if (c is Transform) d = c is RectTransform ? g.AddComponent<RectTransform>() : g.transform;
                else { d = (Component)Activator.CreateInstance(c.GetType(), true); g.Attach(d); }
                map[c] = d;
            }
            foreach (var ch in s.transform.children) Make(ch.gameObject, map).transform.SetParentRaw(g.transform);
            return g;
        }

        internal static void CopyFields(object s, object d, Type t, Dictionary<Object, Object> map)
        {
            for (var ty = t; ty != null && ty != typeof(object); ty = ty.BaseType)
                foreach (var f in ty.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if (Serialized(f)) f.SetValue(d, Copy(f.GetValue(s), map));
        }

        static bool Serialized(FieldInfo f)
        {
            if ((f.Attributes & FieldAttributes.NotSerialized) != 0 || f.IsInitOnly || f.IsLiteral) return false;
            if (f.DeclaringType.Assembly == Engine) return true;
            return (f.IsPublic || f.IsDefined(typeof(SerializeField), true)) && SerializableType(f.FieldType);
        }

        internal static bool SerializableType(Type t)
        {
            if (t.IsPrimitive || t.IsEnum || t == typeof(string) || typeof(Object).IsAssignableFrom(t) || t.Assembly == Engine) return true;
            if (t.IsArray) return t.GetArrayRank() == 1 && SerializableType(t.GetElementType());
            if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)) return SerializableType(t.GetGenericArguments()[0]);
            return UserSerializable(t);
        }

        static bool UserSerializable(Type t) => t.IsDefined(typeof(SerializableAttribute), false) && !t.IsAbstract && !typeof(Delegate).IsAssignableFrom(t)
            && !(t.FullName ?? "").StartsWith("System.");

        internal static object Copy(object v, Dictionary<Object, Object> map)
        {
            switch (v)
            {
                // A null field stays null in the copy. Unity's serializer turns a null field of a
                // [Serializable] class into a new default instance.
                case null: return null;
                case Object o: return map.TryGetValue(o, out var m) ? m : o;
                case string _: return v;
                case Events.UnityEventBase e: return e.CloneFor(map);
                case Array a:
                    var na = Array.CreateInstance(a.GetType().GetElementType(), a.Length);
                    for (int i = 0; i < a.Length; i++) na.SetValue(Copy(a.GetValue(i), map), i);
                    return na;
            }
            var t = v.GetType();
            if (t.IsPrimitive || t.IsEnum) return v;
            if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
            {
                var nl = (IList)Activator.CreateInstance(t);
                foreach (var x in (IList)v) nl.Add(Copy(x, map));
                return nl;
            }
            if (t.Assembly == Engine ? t.IsValueType : !UserSerializable(t)) return v;
            if (t.Assembly == Engine && typeof(Delegate).IsAssignableFrom(t)) return v;
            object n;
            try { n = Activator.CreateInstance(t, true); } catch (MissingMethodException) { n = System.Runtime.CompilerServices.RuntimeHelpers.GetUninitializedObject(t); }
            CopyFields(v, n, t, map);
            return n;
        }
    }
}
