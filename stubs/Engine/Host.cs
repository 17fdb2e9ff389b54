// Stand-in for the Unity player loop (not the engine): frames, life cycle messages, scenes, and the host's input (tap, drag, type, swipe, pinch, pause).
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace UnityEngine
{
    public static class Host
    {
        /// <summary>
        /// Each Frame advances time by this fixed step times Time.timeScale, while Unity's frame
        /// time varies from frame to frame.
        /// </summary>
        public const float FrameTime = 1f / 30f;
        public static readonly List<string> Errors = new List<string>();
        public static event Action OnFrame;
        public static event Action OnReset;

        internal static double time;
        internal static int frame, suspend, activeScene = -1;
        internal static int? pendingScene;
        internal static GameObject pointerOver;
        internal static readonly List<GameObject> roots = new List<GameObject>(), assets = new List<GameObject>();
        internal static readonly List<(Object obj, double due)> destroyQueue = new List<(Object, double)>();
        internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
        internal static readonly List<Invocation> invokes = new List<Invocation>();
        internal class Invocation { public MonoBehaviour owner; public string method; public double due; }
        internal static readonly Dictionary<int, (string name, Action build)> scenes = new Dictionary<int, (string, Action)>();
        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();

        public static void RegisterScene(int buildIndex, string name, Action build) => scenes[buildIndex] = (name, build);

        // Unity's Script Execution Order setting: behaviours of this type (or a subclass) wake, start and update after lower orders (default 0).
        public static void ExecutionOrder(Type type, int order) => orders[type] = order;
        static readonly Dictionary<Type, int> orders = new Dictionary<Type, int>();
        static int Order(Component c)
        {
            for (var t = c.GetType(); t != null; t = t.BaseType) if (orders.TryGetValue(t, out var o)) return o;
            return 0;
        }

        public static void Start(int scene = 0)
        {
            OnReset?.Invoke();
            // Prefabs that Resources loaded stay alive (assets outlive the game's scenes; the game may cache them); builders' prefabs go.
            foreach (var g in roots.Concat(assets.Except(Resources.cache.Values.OfType<GameObject>())).ToList())
                foreach (var t in Tree(g)) { t.destroyed = true; foreach (var c in t.comps) c.destroyed = true; }
            roots.Clear(); assets.Clear(); destroyQueue.Clear(); coroutines.Clear(); invokes.Clear();
            pendingScene = null; pointerOver = null; suspend = 0; activeScene = -1;
            time = 0; frame = 0; Time.timeScale = 1f;
            Input.Clear(); Errors.Clear(); EventSystem.current = null; Resources.cache.Clear();
            PlayerPrefs.Load();
            LoadNow(scene);
            Frame();
        }

        public static void Frame()
        {
            frame++; time += FrameTime * Time.timeScale;
            var live = Objects().Where(g => g.activeInHierarchy).SelectMany(g => g.comps).ToList();
            var behaviours = live.OfType<MonoBehaviour>().OrderBy(Order).ToList();
            foreach (var b in behaviours) if (!b.destroyed && b.onEnabled && !b.started) { b.started = true; Send(b, "Start"); }
            // Only Start and Update are sent to behaviours here; Unity also sends FixedUpdate and
            // LateUpdate, which no behaviour receives in this stub.
            foreach (var b in behaviours) if (!b.destroyed && b.onEnabled && b.started && b.gameObject.activeInHierarchy) Send(b, "Update");
            foreach (var co in coroutines.ToList()) if (!co.done && co.stepFrame != frame && (co.wait == null || co.wait())) Step(co);
            foreach (var inv in invokes.Where(i => i.due <= time + 1e-6).ToList())
            {
                invokes.Remove(inv);
                var m = inv.owner.destroyed ? null : Method(inv.owner.GetType(), inv.method);
                if (m != null) Call(inv.owner, m, null);
                else if (!inv.owner.destroyed) Debug.LogError("Trying to Invoke method: " + inv.owner.GetType().Name + "." + inv.method + " couldn't be called.");
            }
            foreach (var r in live.OfType<ScrollRect>()) if (!r.destroyed && r.onEnabled) r.Late();
            Guard(OnFrame);
            foreach (var a in live.OfType<Animator>()) if (!a.destroyed && a.onEnabled) Guard(() => a.Tick(Time.deltaTime));
            Input.NextFrame();
            foreach (var d in destroyQueue.Where(d => d.due <= time + 1e-6).ToList()) { destroyQueue.Remove(d); DestroyNow(d.obj); }
            if (pendingScene is int s) { pendingScene = null; LoadNow(s); }
        }

        public static void Wait(float seconds) { for (int i = (int)Math.Ceiling(seconds / FrameTime - 1e-4); i > 0; i--) Frame(); }

        // Each gesture answers null when done, else what the player sees instead ("no active NAME", "covered NAME").
        public static string Tap(string name)
        {
            var sel = Named(name).SelectMany(g => g.comps)
                .FirstOrDefault(c => c is Button || c is Toggle) as Selectable;
            if (sel == null || !sel.isActiveAndEnabled || !sel.IsInteractable() || InputOff()) return "no active " + name;
            var go = sel.gameObject;
            if (Covered(go)) return "covered " + name;
            Vector2 p = go.transform.position;
            var ev = new PointerEventData(EventSystem.current) { position = p };
            Hover(null, go, ev);
            Bubble<IPointerDownHandler>(go, h => h.OnPointerDown(ev));
            Bubble<IPointerUpHandler>(go, h => h.OnPointerUp(ev));
            Bubble<IPointerClickHandler>(go, h => h.OnPointerClick(ev));
            Hover(go, null, ev);
            Input.Move(p); Input.Release();
            Frame();
            return null;
        }

        public static string Drag(string from, string to)
        {
            var a = Find(from); var b = Find(to);
            if (a == null || b == null || InputOff()) return "no active " + from + " or " + to;
            var all = Objects();
            if (Covered(a, all)) return "covered " + from;
            if (Covered(b, all)) return "covered " + to;
            // Unity's raycast skips a Graphic whose raycastTarget is off: the press needs a hittable one in FROM.
            if (!Tree(a).Any(g => g.activeInHierarchy && Hittable(g))) return "nothing to press in " + from;
            Vector2 pa = a.transform.position, pb = b.transform.position;
            var ev = new PointerEventData(EventSystem.current) { position = pa };
            Hover(null, a, ev);
            Input.Press(pa);
            Bubble<IPointerDownHandler>(a, h => h.OnPointerDown(ev));
            Wait(0.6f);
            var dragGo = Handler<IDragHandler>(a);
            ev.pointerDrag = dragGo;
            for (int i = 1; i <= 5; i++)
            {
                Vector2 p = Vector3.Lerp(pa, pb, i / 5f);
                ev.delta = p - ev.position; ev.position = p;
                Input.Move(p);
                if (i == 5) Hover(a, b, ev);
                if (dragGo != null && i == 1) Bubble<IBeginDragHandler>(dragGo, h => h.OnBeginDrag(ev));
                if (dragGo != null) Bubble<IDragHandler>(dragGo, h => h.OnDrag(ev));
                Frame();
            }
            ev.delta = Vector2.zero;
            Bubble<IPointerUpHandler>(a, h => h.OnPointerUp(ev));
            Bubble<IDropHandler>(b, h => h.OnDrop(ev));
            if (dragGo != null) Bubble<IEndDragHandler>(dragGo, h => h.OnEndDrag(ev));
            Hover(b, null, ev);
            Input.Release();
            Frame();
            return null;
        }

        // Unity answers no input while the scene's EventSystem is disabled.
        static bool InputOff() => EventSystem.current == null && Objects().Any(g => g.GetComponent<EventSystem>() != null);

        // As the EventSystem's raycast: a raycast-target Graphic stretched over its canvas (anchors 0,0 to 1,1 up to the Canvas) covers every
        // point, so go is out of reach when such a cover is drawn after it (later in the hierarchy) and does not hold it.
        static bool Covered(GameObject go, List<GameObject> all = null)
        {
            all ??= Objects();
            return all.Skip(all.IndexOf(go) + 1).Any(g => g.activeInHierarchy && Covers(g) && !Tree(g).Contains(go));
        }

        static bool Covers(GameObject g)
        {
            if (!Hittable(g)) return false;
            for (var t = g.transform; t != null; t = t.m_Parent)
            {
                if (t.gameObject.comps.OfType<Canvas>().Any()) return true;
                if (!(t is RectTransform r) || r.anchorMin.x != 0 || r.anchorMin.y != 0 || r.anchorMax.x != 1 || r.anchorMax.y != 1) return false;
            }
            return false;
        }

        static bool Hittable(GameObject g) => g.comps.OfType<Graphic>().Any(x => x.isActiveAndEnabled && x.raycastTarget);

        // Pointer exit on the old object and its parents, enter on the new one and its parents (up to their common parent); RaycastAll answers the new one.
        static void Hover(GameObject from, GameObject to, PointerEventData ev)
        {
            var up = new Func<GameObject, List<GameObject>>(g => { var l = new List<GameObject>(); for (var t = g?.transform; t != null; t = t.m_Parent) l.Add(t.gameObject); return l; });
            List<GameObject> f = up(from), t2 = up(to);
            foreach (var g in f.Except(t2)) foreach (var h in g.comps.OfType<IPointerExitHandler>().Where(Live).ToList()) Guard(() => h.OnPointerExit(ev));
            pointerOver = to;
            foreach (var g in t2.Except(f)) foreach (var h in g.comps.OfType<IPointerEnterHandler>().Where(Live).ToList()) Guard(() => h.OnPointerEnter(ev));
        }

        public static bool Type(string name, string text)
        {
            var f = Named(name).Select(g => g.GetComponent<InputField>()).FirstOrDefault(x => x != null);
            if (f == null) return false;
            f.text = text;
            f.onEndEdit.Invoke(text);
            Frame();
            return true;
        }

        public static void Swipe(float dx, float dy) => Gesture(new[] { new Vector2(960, 540) }, new[] { new Vector2(dx, dy) });

        public static void Pinch(float scale)
        {
            float d = 200f, e = 200f * scale - d;
            Gesture(new[] { new Vector2(960 - d, 540), new Vector2(960 + d, 540) }, new[] { new Vector2(-e, 0), new Vector2(e, 0) });
        }

        static void Gesture(Vector2[] start, Vector2[] move)
        {
            Input.Touches(start, TouchPhase.Began, start.Select(_ => Vector2.zero).ToArray());
            Frame();
            for (int i = 1; i <= 5; i++)
            {
                Input.Touches(start.Select((s, k) => s + move[k] * (i / 5f)).ToArray(), TouchPhase.Moved, move.Select(m => m / 5f).ToArray());
                Frame();
            }
            Input.Touches(start.Select((s, k) => s + move[k]).ToArray(), TouchPhase.Ended, start.Select(_ => Vector2.zero).ToArray());
            Frame();
            // The fingers are up: a frame with no touch ends the gesture, so the next one begins on its own.
            Input.Clear();
            Frame();
        }

        public static void Pause() { Broadcast("OnApplicationFocus", false); Broadcast("OnApplicationPause", true); Frame(); }
        public static void Resume() { Broadcast("OnApplicationPause", false); Broadcast("OnApplicationFocus", true); Frame(); }
        static void Broadcast(string msg, object arg)
        {
            foreach (var b in Objects().Where(g => g.activeInHierarchy).SelectMany(g => g.comps).OfType<MonoBehaviour>().ToList())
                if (!b.destroyed) Send(b, msg, arg);
        }

        public static List<string> Show()
        {
            var list = new List<string>();
            var seen = new Dictionary<string, int>();
            var all = Objects();
            foreach (var g in all.Where(g => g.activeInHierarchy))
            {
                seen[g.name] = seen.TryGetValue(g.name, out var n) ? n + 1 : 1;
                var id = seen[g.name] > 1 ? g.name + "#" + seen[g.name] : g.name;
                var covered = g.comps.Any(c => c is Button || c is Toggle) && Covered(g, all) ? " (covered)" : "";
                foreach (var c in g.comps)
                    if (c is Button b) list.Add("button " + id + Shows(b) + (b.IsInteractable() ? "" : " (off)") + covered);
                    else if (c is Toggle t) list.Add("toggle " + id + Shows(t) + (t.isOn ? " on" : " off") + covered);
                    else if (c is Text x && x.enabled) list.Add("text " + id + ": " + x.text);
            }
            return list;
        }

        // The sprite that a button's or toggle's image shows, if any.
        static string Shows(Selectable s) => s.image != null && s.image.sprite != null ? " [" + s.image.sprite.name + "]" : "";

        public static GameObject MakePrefab(GameObject go)
        {
            go.asset = true;
            if (roots.Remove(go)) assets.Add(go);
            return go;
        }

        // ---- internals ----
        // NAME is the first active object so named; NAME#k the k-th (from 1) in hierarchy order, as Show numbers them.
        static IEnumerable<GameObject> Named(string name)
        {
            int k = 0, i = name.LastIndexOf('#');
            if (i > 0 && int.TryParse(name.Substring(i + 1), out k)) name = name.Substring(0, i);
            var all = Objects().Where(g => g.activeInHierarchy && g.name == name);
            return k > 0 ? all.Skip(k - 1).Take(1) : all;
        }
        static GameObject Find(string name) => Named(name).FirstOrDefault();

        static bool Live(object c) => !(c is Behaviour b) || b.isActiveAndEnabled;
        static GameObject Handler<T>(GameObject go)
        {
            for (var t = go.transform; t != null; t = t.m_Parent)
                if (t.gameObject.comps.Any(c => c is T && Live(c))) return t.gameObject;
            return null;
        }

        internal static void Bubble<T>(GameObject go, Action<T> send)
        {
            var h = Handler<T>(go);
            if (h == null) return;
            foreach (var c in h.comps.OfType<T>().Where(c => Live(c)).ToList()) Guard(() => send(c));
        }

        internal static void Guard(Action a)
        {
            try { a?.Invoke(); }
            catch (Exception e) { Debug.LogException(e is TargetInvocationException t && t.InnerException != null ? t.InnerException : e); }
        }

        internal static List<GameObject> Objects()
        {
            var list = new List<GameObject>();
            foreach (var r in roots.Where(r => !r.kept).Concat(roots.Where(r => r.kept)).ToList()) list.AddRange(Tree(r));
            return list;
        }

        internal static List<GameObject> Tree(GameObject go)
        {
            var list = new List<GameObject>();
            void Walk(Transform t) { list.Add(t.gameObject); foreach (var c in t.children) Walk(c); }
            Walk(go.transform);
            return list;
        }

        internal static void Wake(Component c)
        {
            if (suspend > 0 || c.destroyed || !(c is Behaviour b) || c.gameObject.IsAsset || !c.gameObject.activeInHierarchy) return;
            b.Activate();
        }

        internal static void WakeTree(GameObject go)
        {
            if (suspend > 0) return;
            foreach (var g in Tree(go)) if (g.activeInHierarchy) foreach (var c in g.comps.ToList()) Wake(c);
        }

        internal static void ActiveChanged(GameObject go, bool active)
        {
            if (suspend > 0 || go.IsAsset || go.destroyed) return;
            if (active) { foreach (var c in go.comps.ToList()) Wake(c); return; }
            foreach (var b in go.comps.OfType<Behaviour>().ToList()) b.Disable();
            foreach (var co in coroutines.Where(co => co.owner.gameObject == go).ToList()) co.Stop();
        }

        internal static void DestroyNow(Object o)
        {
            if (o == null) return;
            if (o is GameObject g)
            {
                var tree = Tree(g);
                // Behaviours get OnDisable here but never OnDestroy; Unity also sends OnDestroy to
                // each behaviour that was awoken.
                if (!g.IsAsset) foreach (var t in tree) foreach (var b in t.comps.OfType<Behaviour>().ToList()) b.Disable();
                foreach (var t in tree) { t.destroyed = true; foreach (var c in t.comps) c.destroyed = true; }
                var p = g.transform.m_Parent;
                if (p != null) p.children.Remove(g.transform); else { roots.Remove(g); assets.Remove(g); }
                foreach (var co in coroutines.Where(co => co.owner.destroyed).ToList()) co.Stop();
            }
            else if (o is Component c && !(c is Transform))
            {
                (c as Behaviour)?.Disable();
                c.destroyed = true;
                c.gameObject.comps.Remove(c);
                foreach (var co in coroutines.Where(co => co.owner == (object)c).ToList()) co.Stop();
            }
            else if (!(o is Component)) o.destroyed = true;
        }

        internal static void Step(Coroutine co)
        {
            co.stepFrame = frame; co.wait = null; co.waitingOn = null;
            bool more = false;
            Guard(() => more = co.routine.MoveNext());
            if (co.done) return;
            if (!more)
            {
                co.Stop();
                var w = coroutines.FirstOrDefault(c => c.waitingOn == co);
                if (w != null && w.stepFrame != frame) Step(w);
                return;
            }
            switch (co.routine.Current)
            {
                case WaitForSeconds s: var due = time + s.seconds; co.wait = () => time + 1e-6 >= due; break;
                case CustomYieldInstruction y: co.wait = () => !y.keepWaiting; break;
                case Coroutine c: co.waitingOn = c; co.wait = () => c.done; break;
                case System.Collections.IEnumerator e:
                    var inner = co.owner.StartCoroutine(e);
                    co.waitingOn = inner; co.wait = () => inner == null || inner.done;
                    break;
            }
        }

        internal static void LoadNow(int index)
        {
            foreach (var r in roots.ToList()) if (!r.kept) DestroyNow(r);
            destroyQueue.RemoveAll(d => d.obj.destroyed);
            activeScene = index;
            suspend++;
            try { scenes[index].build?.Invoke(); }
            catch (Exception e) { Debug.LogException(e); }
            finally { suspend--; }
            foreach (var c in Objects().Where(g => g.activeInHierarchy).SelectMany(g => g.comps).OrderBy(Order).ToList()) Wake(c);
        }

        internal static MethodInfo Method(Type type, string name)
        {
            if (methods.TryGetValue((type, name), out var m)) return m;
            for (var t = type; t != null && t.Assembly != typeof(Host).Assembly && m == null; t = t.BaseType)
                m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                    .Where(x => x.Name == name && x.GetParameters().Length <= 1).OrderBy(x => x.GetParameters().Length).FirstOrDefault();
            return methods[(type, name)] = m;
        }

        internal static bool Send(Component c, string msg, object arg = null)
        {
            var m = Method(c.GetType(), msg);
            if (m == null) return false;
            Call(c, m, arg);
            return true;
        }

        static void Call(object target, MethodInfo m, object arg)
        {
            var ps = m.GetParameters();
            var pt = ps.Length == 0 ? null : ps[0].ParameterType;
            object[] args = pt == null ? null : new[] { arg == null ? (pt.IsValueType ? Activator.CreateInstance(pt) : null) : pt.IsInstanceOfType(arg) ? arg : Convert.ChangeType(arg, pt) };
            Guard(() => m.Invoke(target, args));
        }
    }
}
