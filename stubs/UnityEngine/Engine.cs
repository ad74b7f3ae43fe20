// Stand-in for the Unity player's core (not a Unity type): the frame step, scene loading with Awake
// held back until the scene is built, messages found by name through reflection, Invoke timers,
// coroutines and pending destroys. The host drives it; tests step it with a fixed delta.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Threading;

namespace UnityEngine
{
    public static class Engine
    {
        internal sealed class Timer
        {
            internal readonly MonoBehaviour owner;
            internal readonly string method;
            internal readonly float at, repeat;

            internal Timer(MonoBehaviour owner, string method, float at, float repeat) { this.owner = owner; this.method = method; this.at = at; this.repeat = repeat; }
        }

        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<Behaviour> behaviours = new List<Behaviour>();
        internal static readonly List<Timer> timers = new List<Timer>();
        private static readonly List<Coroutine> coroutines = new List<Coroutine>();
        private static readonly List<(Object obj, float at)> destroys = new List<(Object, float)>();
        private static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
        internal static readonly List<string> sceneOrder = new List<string>();
        private static readonly Dictionary<(Type, string, int), MethodInfo> methods = new Dictionary<(Type, string, int), MethodInfo>();
        private static readonly Dictionary<string, Object> resources = new Dictionary<string, Object>();
        internal static readonly List<Object> assets = new List<Object>();
        private static List<Behaviour> built;
        private static string pendingLevel;

        /// <summary>Network stand-ins deliver what arrived, at the start of each frame.</summary>
        internal static event Action BeforeUpdate;

        /// <summary>Tests set this: a script's exception then fails the test instead of being logged.</summary>
        public static bool ThrowExceptions;

        static Engine()
        {
            CultureInfo.DefaultThreadCurrentCulture = CultureInfo.InvariantCulture;
            Thread.CurrentThread.CurrentCulture = CultureInfo.InvariantCulture;
        }

        public static void AddScene(string name, Action build)
        {
            if (!scenes.ContainsKey(name)) sceneOrder.Add(name);
            scenes[name] = build;
        }

        /// <summary>The device's input: an axis (Horizontal, Vertical, Turn) held at a value until changed.</summary>
        public static void SetAxis(string axis, float value) { Input.axes[axis] = value; }

        /// <summary>
        /// A finger put down at a screen point and held (null: lifted). Its first frame is Began, and
        /// then, as Unity turns touches into mouse clicks, OnMouseDown goes to what the main camera sees there.
        /// </summary>
        public static void SetTouch(int fingerId, Vector2? position)
        {
            Input.touches.RemoveAll(t => t.fingerId == fingerId);
            if (position == null) return;
            Input.touches.Add(new Touch { fingerId = fingerId, position = position.Value, phase = TouchPhase.Began });
            Camera cam = Camera.main;
            // Only OnMouseDown is sent, and only to the collider hit first under the touch;
            // Unity's touch-to-mouse emulation also sends the other mouse messages, such as
            // OnMouseUp and OnMouseDrag.
            if (cam != null && Physics.Raycast(cam.ScreenPointToRay(position.Value), out RaycastHit hit, float.MaxValue))
                hit.collider.gameObject.SendMessage("OnMouseDown", null, SendMessageOptions.DontRequireReceiver);
        }

        /// <summary>What the scripts drew in OnGUI on the last frame.</summary>
        public static IEnumerable<string> GuiDraws { get { return GUI.draws; } }

        /// <summary>An asset that Resources.Load finds by name; a game object becomes a kept prefab.</summary>
        public static void AddResource(string name, Object asset)
        {
            if (asset is GameObject go) Prefab(go).keepOnLoad = true;
            resources[name] = asset;
        }

        internal static Object Resource(string name) { return resources.TryGetValue(name, out Object asset) ? asset : null; }

        /// <summary>A template for Instantiate: inactive, so it takes no messages; its copies are active.</summary>
        public static GameObject Prefab(GameObject go)
        {
            go.SetActive(false);
            go.prefab = true;
            return go;
        }

        /// <summary>Every live object, in creation order.</summary>
        public static IEnumerable<GameObject> Objects { get { return objects.Where(o => !o.destroyed); } }

        /// <summary>Back to an empty engine: no objects, time zero, empty PlayerPrefs in memory.</summary>
        public static void Reset()
        {
            bool throwing = ThrowExceptions;
            ThrowExceptions = false;
            foreach (GameObject go in objects.Where(o => !o.destroyed && o.transform.parent == null).ToList()) DestroyNow(go);
            ThrowExceptions = throwing;
            foreach (GameObject go in objects)
            {
                go.destroyed = true;
                go.components.ForEach(c => c.destroyed = true);
            }
            objects.Clear();
            assets.Clear();
            resources.Clear();
            behaviours.Clear();
            timers.Clear();
            coroutines.Clear();
            destroys.Clear();
            pendingLevel = null;
            built = null;
            Time.time = Time.deltaTime = 0f;
            Input.axes.Clear();
            Input.touches.Clear();
            GUI.draws.Clear();
            Time.frameCount = 0;
            Application.loadedLevelName = null;
            PlayerPrefs.Clear(null);
        }

        /// <summary>Loads a scene now, as the player does for its first scene.</summary>
        public static void LoadLevel(string name)
        {
            if (!scenes.TryGetValue(name, out Action build))
            {
                Debug.LogError("Level '" + name + "' couldn't be loaded because it has not been added to the build settings.");
                return;
            }
            foreach (GameObject go in objects.Where(o => !o.destroyed && o.transform.root.gameObject.keepOnLoad == false).ToList())
                if (go.transform.parent == null) DestroyNow(go);
            Application.loadedLevelName = name;
            built = new List<Behaviour>();
            try { build(); }
            finally
            {
                List<Behaviour> awake = built;
                built = null;
                foreach (Behaviour b in awake) Wake(b);
            }
        }

        internal static void RequestLoad(string name) { pendingLevel = name; }

        public static void Step(float deltaTime)
        {
            Time.deltaTime = deltaTime;
            Time.time += deltaTime;
            Time.frameCount++;
            BeforeUpdate?.Invoke();
            Physics.Step();
            // No FixedUpdate message is sent in the frame; Unity calls FixedUpdate on its fixed
            // timestep.
            foreach (Behaviour b in behaviours.ToArray())
                if (b.IsLive && !b.started) { b.started = true; Call(b, "Start", null); }
            foreach (Behaviour b in behaviours.ToArray())
                if (b.IsLive && b.started) Call(b, "Update", null);
            RunTimers();
            RunCoroutines();
            foreach (Behaviour b in behaviours.ToArray())
                if (b.IsLive && b.started) Call(b, "LateUpdate", null);
            // OnGUI is called once per frame here; Unity calls it several times per frame, once
            // for each GUI event such as layout and repaint.
            GUI.draws.Clear();
            foreach (Behaviour b in behaviours.ToArray())
                if (b.IsLive && b.started) Call(b, "OnGUI", null);
            // After its first frame, a held touch stays Stationary even if SetTouch moves it,
            // because SetTouch gives it Began again. Lifting a finger removes its touch at once,
            // so Moved and Ended are never reported, unlike Unity.
            for (int i = 0; i < Input.touches.Count; i++)
                Input.touches[i] = new Touch { fingerId = Input.touches[i].fingerId, position = Input.touches[i].position, phase = TouchPhase.Stationary };
            foreach ((Object obj, float at) d in destroys.ToArray())
                if (d.at <= Time.time) { destroys.Remove(d); DestroyNow(d.obj); }
            if (pendingLevel != null)
            {
                string level = pendingLevel;
                pendingLevel = null;
                LoadLevel(level);
            }
        }

        internal static GameObject Find(string path)
        {
            string[] parts = path.TrimStart('/').Split(new[] { '/' }, 2);
            foreach (GameObject go in objects.ToArray())
            {
                if (go.destroyed || go.name != parts[0] || (path.StartsWith("/") && go.transform.parent != null)) continue;
                Transform t = parts.Length == 1 ? go.transform : go.transform.Find(parts[1]);
                if (t != null && t.gameObject.activeInHierarchy) return t.gameObject;
            }
            return null;
        }

        /// <summary>
        /// Copies a game object's hierarchy with its components' fields, re-pointing references inside
        /// the hierarchy at the copies; Awake runs on the copies once all are made.
        /// </summary>
        internal static Object Clone(Object original, Vector3 position, Quaternion rotation)
        {
            return Clone(original, go =>
            {
                go.transform.position = position;
                go.transform.rotation = rotation;
            });
        }

        internal static Object Clone(Object original, Action<GameObject> place = null)
        {
            GameObject source = original as GameObject ?? ((Component)original).gameObject;
            Dictionary<Object, Object> copies = new Dictionary<Object, Object>();
            List<Behaviour> outer = built;
            built = new List<Behaviour>();
            GameObject copy = Copy(source, null, copies);
            copy.name = source.name + "(Clone)";
            if (source.prefab) copy.activeSelfField = true;
            place?.Invoke(copy);
            foreach (KeyValuePair<Object, Object> pair in copies)
                if (pair.Key is Component c && !(c is Transform)) CopyFields(c, (Component)pair.Value, copies);
            List<Behaviour> awake = built;
            built = outer;
            foreach (Behaviour b in awake) Added(b);
            return copies[original];
        }

        private static GameObject Copy(GameObject source, Transform parent, Dictionary<Object, Object> copies)
        {
            GameObject go = new GameObject(source.name) { tag = source.tag, layer = source.layer };
            go.activeSelfField = source.activeSelfField;
            go.transform.SetParent(parent);
            go.transform.localPosition = source.transform.localPosition;
            go.transform.localRotation = source.transform.localRotation;
            go.transform.localScale = source.transform.localScale;
            copies[source] = go;
            copies[source.transform] = go.transform;
            foreach (Component c in source.components.Where(c => !(c is Transform)))
            {
                Component made = Attach(go, Create(c.GetType()));
                copies[c] = made;
                if (made is Behaviour b) built.Add(b);
            }
            foreach (Transform child in source.transform.children.ToList()) Copy(child.gameObject, go.transform, copies);
            return go;
        }

        private static void CopyFields(Component from, Component to, Dictionary<Object, Object> copies)
        {
            if (from is Behaviour b) ((Behaviour)to).enabled = b.enabled;
            // Every instance field is copied, private and non-serialized ones included, whereas
            // Unity's Instantiate copies only serialized fields. References inside the hierarchy
            // are re-pointed only in a plain Object field or an Object array; in a List they still
            // point at the original, while Unity remaps those too.
            for (Type t = from.GetType(); t != typeof(Behaviour) && t != typeof(Component); t = t.BaseType)
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    object value = f.GetValue(from);
                    if (value is Object o && copies.TryGetValue(o, out Object mapped)) value = mapped;
                    else if (value is Object[] array && array.Any(e => e != null && copies.ContainsKey(e)))
                    {
                        Array remapped = (Array)array.Clone();
                        for (int i = 0; i < array.Length; i++)
                            if (array[i] != null && copies.TryGetValue(array[i], out Object e)) remapped.SetValue(e, i);
                        value = remapped;
                    }
                    f.SetValue(to, value);
                }
        }

        internal static Component Create(Type type)
        {
            ConstructorInfo ctor = type.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null);
            return (Component)(ctor != null ? ctor.Invoke(null) : RuntimeHelpers.GetUninitializedObject(type));
        }

        internal static Component Attach(GameObject go, Component c)
        {
            c.owner = go;
            go.components.Add(c);
            if (c is Behaviour b) behaviours.Add(b);
            return c;
        }

        /// <summary>A component added at run time wakes at once; while a scene is built it waits.</summary>
        internal static void Added(Component c)
        {
            if (!(c is Behaviour b)) return;
            if (built != null) built.Add(b);
            else Wake(b);
        }

        private static void Wake(Behaviour b)
        {
            if (b.destroyed || b.awoken || !b.gameObject.activeInHierarchy) return;
            b.awoken = true;
            Call(b, "Awake", null);
            if (b.IsLive) Call(b, "OnEnable", null);
        }

        internal static List<Behaviour> LiveBehaviours(GameObject go)
        {
            return Subtree(go.transform).SelectMany(t => t.gameObject.components).OfType<Behaviour>().Where(b => b.IsLive).ToList();
        }

        private static IEnumerable<Transform> Subtree(Transform t)
        {
            return new[] { t }.Concat(t.children.ToList().SelectMany(Subtree));
        }

        internal static void ActivityChanged(List<Behaviour> before, List<Behaviour> after)
        {
            if (built != null) return;
            foreach (Behaviour b in before.Except(after)) Call(b, "OnDisable", null);
            foreach (Behaviour b in after.Except(before))
                if (!b.awoken) Wake(b);
                else Call(b, "OnEnable", null);
        }

        internal static void Destroy(Object obj, float t)
        {
            if (obj != null) destroys.Add((obj, Time.time + t));
        }

        private static void DestroyNow(Object obj)
        {
            if (obj == null) return;
            if (obj is Component c && !(c is Transform))
            {
                if (c is Behaviour b && b.IsLive) Call(b, "OnDisable", null);
                if (c is Behaviour w && w.awoken) Call(w, "OnDestroy", null);
                c.destroyed = true;
                c.owner.components.Remove(c);
                if (c is Behaviour r) behaviours.Remove(r);
                return;
            }
            GameObject go = obj as GameObject ?? ((Component)obj).gameObject;
            List<Transform> all = Subtree(go.transform).ToList();
            List<Behaviour> all_b = all.SelectMany(t => t.gameObject.components).OfType<Behaviour>().ToList();
            foreach (Behaviour b in all_b.Where(b => b.IsLive).ToList()) Call(b, "OnDisable", null);
            foreach (Behaviour b in all_b.Where(b => b.awoken).ToList()) Call(b, "OnDestroy", null);
            go.transform.SetParent(null);
            foreach (Transform t in all)
            {
                t.gameObject.destroyed = true;
                foreach (Component comp in t.gameObject.components) comp.destroyed = true;
                objects.Remove(t.gameObject);
            }
            behaviours.RemoveAll(b => b.destroyed);
        }

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            Coroutine co = new Coroutine(owner, routine);
            Resume(co);
            if (!co.done) coroutines.Add(co);
            return co;
        }

        internal static void StopCoroutines(MonoBehaviour owner)
        {
            foreach (Coroutine co in coroutines.Where(c => c.owner == owner).ToList())
            {
                co.done = true;
                coroutines.Remove(co);
            }
        }

        private static void Resume(Coroutine co)
        {
            bool more;
            try { more = co.routine.MoveNext(); }
            catch (Exception e) when (!ThrowExceptions) { Debug.LogException(e); more = false; }
            if (!more) { co.done = true; return; }
            object current = co.routine.Current;
            co.resumeFrame = Time.frameCount + 1;
            if (current is WaitForSeconds w) co.waitFor = Time.time + w.seconds;
            else if (current is IEnumerator nested) co.waitFor = StartCoroutine(co.owner, nested);
            else co.waitFor = current;
        }

        private static bool Waiting(Coroutine co)
        {
            switch (co.waitFor)
            {
                case float until: return Time.time < until;
                case WWW www: return !www.isDone;
                case Coroutine other: return !other.done;
                // Any other yielded object, WaitForEndOfFrame or WaitForFixedUpdate included,
                // resumes the coroutine at the next frame's coroutine step. In Unity,
                // WaitForEndOfFrame resumes later in the same frame.
                default: return Time.frameCount < co.resumeFrame;
            }
        }

        private static void RunCoroutines()
        {
            foreach (Coroutine co in coroutines.ToArray())
            {
                if (co.done) continue;
                if (co.owner.destroyed || !co.owner.gameObject.activeInHierarchy) { co.done = true; coroutines.Remove(co); continue; }
                if (Waiting(co)) continue;
                Resume(co);
                if (co.done) coroutines.Remove(co);
            }
        }

        private static void RunTimers()
        {
            foreach (Timer t in timers.Where(t => t.at <= Time.time).ToList())
            {
                timers.Remove(t);
                if (t.owner.destroyed) continue;
                if (t.repeat > 0f) timers.Add(new Timer(t.owner, t.method, t.at + t.repeat, t.repeat));
                Call(t.owner, t.method, null);
            }
        }

        /// <summary>Calls a message by name, at any access level; false when the component has no such method.</summary>
        internal static bool Call(Component c, string name, object arg)
        {
            MethodInfo m = FindMethod(c.GetType(), name, -1);
            return m != null && Invoke(c, m, m.GetParameters().Length == 0 ? null : new[] { arg });
        }

        /// <summary>Calls the method of that name taking these arguments (an RPC); false when there is none.</summary>
        internal static bool CallWith(Component c, string name, object[] args)
        {
            MethodInfo m = FindMethod(c.GetType(), name, args.Length);
            return m != null && Invoke(c, m, args);
        }

        private static bool Invoke(Component c, MethodInfo m, object[] args)
        {
            try
            {
                object result = m.Invoke(c, args);
                if (result is IEnumerator routine && c is MonoBehaviour mb) mb.StartCoroutine(routine);
            }
            catch (TargetInvocationException e) when (!ThrowExceptions) { Debug.LogException(e.InnerException); }
            catch (TargetInvocationException e) { System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(e.InnerException).Throw(); }
            return true;
        }

        /// <summary>The method of that name with that many parameters (-1: none or one).</summary>
        private static MethodInfo FindMethod(Type type, string name, int count)
        {
            if (methods.TryGetValue((type, name, count), out MethodInfo found)) return found;
            for (Type t = type; found == null && t != null && t != typeof(MonoBehaviour); t = t.BaseType)
                found = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                    .FirstOrDefault(m => m.Name == name && (count < 0 ? m.GetParameters().Length <= 1 : m.GetParameters().Length == count));
            return methods[(type, name, count)] = found;
        }
    }
}
