// Stand-in for the Unity player loop, and the host-side calls the start (example/) and the tests use:
// step a frame, set input, register scene builders and prefabs, deliver focus changes, reset everything.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public static class Engine
    {
        public const float FrameTime = 1f / 60f;

        static readonly List<GameObject> objects = new List<GameObject>();
        static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
        static readonly List<Coroutine> coroutines = new List<Coroutine>();
        static readonly List<(MonoBehaviour owner, string method, float at)> invokes = new List<(MonoBehaviour, string, float)>();
        static readonly List<(Object target, float at)> destroys = new List<(Object, float)>();
        static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
        static readonly List<(string name, LoadSceneMode mode, AsyncOperation op)> loads = new List<(string, LoadSceneMode, AsyncOperation)>();
        static readonly Dictionary<string, Dictionary<Type, MethodInfo>> methods = new Dictionary<string, Dictionary<Type, MethodInfo>>();
        static readonly List<Collider2D> colliders = new List<Collider2D>();
        static readonly List<BoxCollider> boxes = new List<BoxCollider>();
        static readonly List<Rigidbody2D> bodies = new List<Rigidbody2D>();
        static readonly List<Camera> cameras = new List<Camera>();
        static HashSet<(int, int)> contacts = new HashSet<(int, int)>();
        static List<GameObject> built;
        static bool loading;
        static int assetDepth;
        static BoxCollider mouseDownTarget;
        static GameObject probe;

        /// <summary>Set by Application.Quit.</summary>
        public static bool quit;
        /// <summary>What the host typed into the next GUILayout text field, and the GUILayout button it pressed this frame.</summary>
        public static string typedText, pressedButton;
        /// <summary>Every line logged, and every exception a script threw (logged and swallowed, as Unity does).</summary>
        public static readonly List<string> log = new List<string>();
        public static readonly List<Exception> errors = new List<Exception>();
        public static string scene { get; private set; }

        public static IEnumerable<GameObject> Objects => objects.Where(o => !o.destroyed).ToList();
        public static IEnumerable<KeyValuePair<string, object>> Prefs => PlayerPrefs.Values.OrderBy(kv => kv.Key, StringComparer.Ordinal).ToList();

        // ---- host side ----

        public static void Reset(bool keepSavedPrefs = false)
        {
            foreach (GameObject o in objects)
            {
                o.destroyed = true;
                foreach (Component c in o.components) c.destroyed = true;
            }
            objects.Clear();
            behaviours.Clear();
            coroutines.Clear();
            invokes.Clear();
            destroys.Clear();
            scenes.Clear();
            loads.Clear();
            contacts.Clear();
            colliders.Clear();
            boxes.Clear();
            bodies.Clear();
            cameras.Clear();
            Resources.assets.Clear();
            built = null;
            loading = false;
            assetDepth = 0;
            mouseDownTarget = null;
            quit = false;
            typedText = pressedButton = null;
            log.Clear();
            errors.Clear();
            scene = null;
            Time.time = Time.unscaledTime = Time.deltaTime = Time.unscaledDeltaTime = 0f;
            Time.frameCount = 0;
            Time.scale = 1f;
            Time.fixedDeltaTime = 0.02f;
            Input.mouse = Vector3.zero;
            Input.mouseHeld = false;
            Input.axes.Clear();
            Input.buttonsHeld.Clear();
            ClearFrameInput();
            Screen.width = 1920;
            Screen.height = 1080;
            Screen.current = ScreenOrientation.LandscapeLeft;
            PlayerPrefs.values = keepSavedPrefs ? null : new Dictionary<string, object>();
            Random.InitState(0);
            ResetServices();
        }

        static void ResetServices() => ServiceResets?.Invoke();
        internal static Action ServiceResets;

        public static void RegisterScene(string name, Action build) => scenes[name] = build;

        /// <summary>Builds an asset (never woken or updated itself, only its copies).</summary>
        public static GameObject Asset(Func<GameObject> build)
        {
            assetDepth++;
            try
            {
                return build();
            }
            finally
            {
                assetDepth--;
            }
        }

        /// <summary>Builds an asset and registers it for Resources.Load under the path.</summary>
        public static GameObject Prefab(string path, Func<GameObject> build)
        {
            GameObject go = Asset(build);
            Resources.assets[path] = go;
            return go;
        }

        public static void MouseMove(Vector3 screen) => Input.mouse = screen;
        public static void MouseDown(Vector3 screen) { Input.mouse = screen; Input.mouseHeld = true; Input.mouseDown = true; }
        public static void MouseUp(Vector3 screen) { Input.mouse = screen; Input.mouseHeld = false; Input.mouseUp = true; }
        public static void Touch(Vector2 position, TouchPhase phase) =>
            Input.touchList.Add(new Touch { fingerId = Input.touchList.Count, position = position, phase = phase });
        public static void Key(KeyCode key) => Input.keysDown.Add(key);
        public static void SetAxis(string name, float value) => Input.axes[name] = value;
        public static void SetButton(string name, bool held)
        {
            if (held && Input.buttonsHeld.Add(name)) Input.buttonsDown.Add(name);
            if (!held) Input.buttonsHeld.Remove(name);
        }
        public static void SetScreen(int width, int height) { Screen.width = width; Screen.height = height; }

        public static void Focus(bool hasFocus)
        {
            foreach (MonoBehaviour b in behaviours.ToArray())
            {
                if (!b.destroyed && b.isActiveAndEnabled) Call(b, "OnApplicationFocus", hasFocus);
            }
        }

        /// <summary>Loads a scene now (as the player does for the first scene).</summary>
        public static void LoadScene(string name) => Load(name, LoadSceneMode.Single);

        /// <summary>One frame of the player loop.</summary>
        public static void Step(float dt = FrameTime)
        {
            Time.frameCount++;
            Time.unscaledDeltaTime = dt;
            Time.deltaTime = dt * Time.timeScale;
            Time.time += Time.deltaTime;
            Time.unscaledTime += dt;

            MouseOnColliders();
            // Physics is stepped once per frame using Time.deltaTime, and no FixedUpdate message
            // is ever sent. Unity instead steps physics and FixedUpdate on the fixed timestep,
            // which can happen several times or not at all in one frame.
            StepPhysics();
            foreach (MonoBehaviour b in behaviours.ToArray())
            {
                if (!b.destroyed && !b.didStart && b.didAwake && b.isActiveAndEnabled)
                {
                    b.didStart = true;
                    Call(b, "Start");
                }
            }
            Each("Update");
            RunCoroutines(false);
            foreach (var inv in invokes.ToArray())
            {
                if (inv.at <= Time.time && invokes.Remove(inv) && !inv.owner.destroyed) Call(inv.owner, inv.method);
            }
            Each("LateUpdate");
            Each("OnGUI");
            RunCoroutines(true);
            foreach (var d in destroys.ToArray())
            {
                if (d.at < 0f || Time.time >= d.at)
                {
                    destroys.Remove(d);
                    DestroyNow(d.target);
                }
            }
            foreach (var l in loads.ToArray())
            {
                if (l.op != null && !l.op.allowSceneActivation) break;
                loads.Remove(l);
                Load(l.name, l.mode);
            }
            ClearFrameInput();
        }

        static void Each(string message)
        {
            foreach (MonoBehaviour b in behaviours.ToArray())
            {
                if (!b.destroyed && b.didStart && b.isActiveAndEnabled) Call(b, message);
            }
        }

        static void ClearFrameInput()
        {
            Input.mouseDown = Input.mouseUp = false;
            Input.touchList.Clear();
            Input.keysDown.Clear();
            Input.buttonsDown.Clear();
            pressedButton = null;
        }

        internal static void Print(string line)
        {
            log.Add(line);
            Console.WriteLine(line);
        }

        // ---- objects ----

        internal static void Created(GameObject go)
        {
            if (assetDepth > 0)
            {
                go.isAsset = true;
                return;
            }
            objects.Add(go);
            if (loading) built.Add(go);
        }

        /// <summary>Keeps the lists of scene colliders, bodies and cameras the queries and the physics step use.</summary>
        internal static void Track(Component c, bool add)
        {
            switch (c)
            {
                case Collider2D x: if (add) colliders.Add(x); else colliders.Remove(x); break;
                case BoxCollider x: if (add) boxes.Add(x); else boxes.Remove(x); break;
                case Rigidbody2D x: if (add) bodies.Add(x); else bodies.Remove(x); break;
                case Camera x: if (add) cameras.Add(x); else cameras.Remove(x); break;
            }
        }

        internal static void Added(Component c)
        {
            if (c.go.isAsset || !(c is MonoBehaviour b)) return;
            behaviours.Add(b);
            if (!loading && c.go.activeInHierarchy) Wake(b);
        }

        static void Wake(MonoBehaviour b)
        {
            if (!b.didAwake)
            {
                b.didAwake = true;
                Call(b, "Awake");
            }
            if (!b.destroyed && b.enabled && b.go.activeInHierarchy && !b.onEnableCalled)
            {
                b.onEnableCalled = true;
                Call(b, "OnEnable");
            }
        }

        internal static void HierarchyChanged(GameObject go, bool wasActive)
        {
            if (go.isAsset || go.activeInHierarchy == wasActive) return;
            if (wasActive) Deactivate(go); else Activate(go);
        }

        static void Activate(GameObject go)
        {
            if (loading) return;
            foreach (MonoBehaviour b in go.components.OfType<MonoBehaviour>().ToArray())
            {
                if (!go.activeInHierarchy) return;
                Wake(b);
            }
            foreach (Transform child in go.transform.children.ToArray())
            {
                if (child.gameObject.activeSelf && go.activeInHierarchy) Activate(child.gameObject);
            }
        }

        // OnDisable runs for every woken, enabled behaviour, also one whose object deactivates itself in Awake.
        static void Deactivate(GameObject go)
        {
            foreach (MonoBehaviour b in go.components.OfType<MonoBehaviour>().ToArray())
            {
                StopCoroutines(b);
                if (b.didAwake && b.enabled)
                {
                    b.onEnableCalled = false;
                    Call(b, "OnDisable");
                }
            }
            foreach (Transform child in go.transform.children.ToArray())
            {
                if (child.gameObject.activeSelf) Deactivate(child.gameObject);
            }
        }

        internal static void EnabledChanged(Behaviour c)
        {
            if (!(c is MonoBehaviour b) || b.destroyed || !b.didAwake || !b.go.activeInHierarchy) return;
            b.onEnableCalled = b.enabled;
            Call(b, b.enabled ? "OnEnable" : "OnDisable");
        }

        internal static void KeepOnLoad(Object target)
        {
            GameObject go = target as GameObject ?? (target as Component)?.gameObject;
            if (go != null) go.transform.root.gameObject.keep = true;
        }

        internal static T FindObjectOfType<T>() where T : Object
        {
            foreach (GameObject go in objects)
            {
                if (!go.destroyed && go.activeInHierarchy)
                {
                    if (go is T g) return g;
                    T c = go.GetComponent<T>();
                    if (c != null) return c;
                }
            }
            return null;
        }

        internal static void Destroy(Object obj, float t)
        {
            if (obj is null || obj.destroyed) return;
            destroys.Add((obj, t > 0f ? Time.time + t : -1f));
        }

        static void DestroyNow(Object obj)
        {
            if (obj is null || obj.destroyed) return;
            if (obj is GameObject go)
            {
                if (go.activeInHierarchy) Deactivate(go);
                foreach (MonoBehaviour b in Tree(go).SelectMany(g => g.components.OfType<MonoBehaviour>()).ToArray())
                {
                    if (b.didAwake) Call(b, "OnDestroy");
                }
                go.transform.parentTransform?.children.Remove(go.transform);
                foreach (GameObject g in Tree(go).ToArray())
                {
                    Forget(g);
                }
            }
            else if (obj is Component c && !(c is Transform))
            {
                if (c is MonoBehaviour b)
                {
                    StopCoroutines(b);
                    if (b.didAwake && b.enabled && c.go.activeInHierarchy) Call(b, "OnDisable");
                    if (b.didAwake) Call(b, "OnDestroy");
                    behaviours.Remove(b);
                }
                c.go.components.Remove(c);
                Track(c, false);
                c.destroyed = true;
            }
            else
            {
                obj.destroyed = true;
            }
        }

        static void Forget(GameObject g)
        {
            g.destroyed = true;
            objects.Remove(g);
            foreach (Component c in g.components)
            {
                c.destroyed = true;
                Track(c, false);
                if (c is MonoBehaviour b)
                {
                    StopCoroutines(b);
                    behaviours.Remove(b);
                    invokes.RemoveAll(i => i.owner == b);
                }
            }
        }

        static IEnumerable<GameObject> Tree(GameObject go)
        {
            yield return go;
            foreach (Transform child in go.transform.children.ToArray())
            {
                foreach (GameObject g in Tree(child.gameObject)) yield return g;
            }
        }

        // ---- Instantiate: a deep copy whose references between the copied parts point at the copies ----

        internal static T Instantiate<T>(T original, Vector3? position, Quaternion? rotation) where T : Object
        {
            GameObject src = original as GameObject ?? ((Component)(object)original).gameObject;
            Dictionary<object, object> map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
            GameObject copy = CloneTree(src, map);
            foreach (KeyValuePair<object, object> kv in map.ToArray())
            {
                if (kv.Key is Component sc && !(sc is Transform)) CopyFields(sc, kv.Value, sc.GetType(), map);
            }
            copy.name = src.name + "(Clone)";
            copy.transform.localPosition = position ?? src.transform.position;
            copy.transform.localRotation = rotation ?? src.transform.rotation;
            if (copy.activeInHierarchy && !copy.isAsset) Activate(copy);
            return original is GameObject ? (T)(object)copy : (T)map[original];
        }

        static GameObject CloneTree(GameObject src, Dictionary<object, object> map)
        {
            GameObject dst = new GameObject(src.name);
            map[src] = dst;
            map[src.transform] = dst.transform;
            dst.tag = src.tag;
            dst.layer = src.layer;
            if (!src.activeSelf) dst.SetActive(false);
            dst.transform.localPosition = src.transform.localPosition;
            dst.transform.localRotation = src.transform.localRotation;
            dst.transform.localScale = src.transform.localScale;
            foreach (Component c in src.components)
            {
                if (c is Transform || c.destroyed) continue;
                Component n = (Component)Activator.CreateInstance(c.GetType(), true);
                dst.Attach(n);
                map[c] = n;
                if (n is MonoBehaviour b && !dst.isAsset) behaviours.Add(b);
            }
            foreach (Transform child in src.transform.children)
            {
                GameObject cc = CloneTree(child.gameObject, map);
                cc.transform.parentTransform = dst.transform;
                dst.transform.children.Add(cc.transform);
            }
            return dst;
        }

        static bool Serialized(FieldInfo f) =>
            (f.Attributes & FieldAttributes.NotSerialized) == 0 && !f.IsInitOnly && !f.IsLiteral && (f.IsPublic || f.IsDefined(typeof(SerializeField), false))
            && !typeof(Delegate).IsAssignableFrom(f.FieldType);

        static void CopyFields(object src, object dst, Type type, Dictionary<object, object> map)
        {
            for (Type t = type; t != null && t != typeof(Object) && t != typeof(object); t = t.BaseType)
            {
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (Serialized(f) && Copyable(f.FieldType)) f.SetValue(dst, CopyValue(f.GetValue(src), map));
                }
            }
        }

        static bool Copyable(Type t) =>
            t.IsValueType || t == typeof(string) || typeof(Object).IsAssignableFrom(t)
            || (t.IsArray && Copyable(t.GetElementType()))
            || (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>) && Copyable(t.GetGenericArguments()[0]))
            || (t.IsClass && t.IsDefined(typeof(SerializableAttribute), false) && !typeof(Delegate).IsAssignableFrom(t));

        static object CopyValue(object v, Dictionary<object, object> map)
        {
            if (v == null || v is string || v.GetType().IsValueType) return v;
            if (v is Object o) return map.TryGetValue(o, out object m) ? m : o;
            if (v is Array a)
            {
                Array n = Array.CreateInstance(a.GetType().GetElementType(), a.Length);
                for (int i = 0; i < a.Length; i++) n.SetValue(CopyValue(a.GetValue(i), map), i);
                return n;
            }
            if (v is IList list)
            {
                IList n = (IList)Activator.CreateInstance(v.GetType());
                foreach (object item in list) n.Add(CopyValue(item, map));
                return n;
            }
            object c = Activator.CreateInstance(v.GetType(), true);
            CopyFields(v, c, v.GetType(), map);
            return c;
        }

        // ---- messages ----

        /// <summary>Calls a script's method by name at any access level; exceptions are logged, as Unity does.</summary>
        internal static bool Call(MonoBehaviour b, string name, object arg = null)
        {
            MethodInfo m = Find(b.GetType(), name, arg != null);
            if (m == null) return false;
            try
            {
                object result = m.Invoke(b, m.GetParameters().Length == 1 ? new[] { arg } : null);
                if (result is IEnumerator routine && b.isActiveAndEnabled) StartCoroutine(b, routine);
            }
            catch (TargetInvocationException e)
            {
                Exception inner = e.InnerException ?? e;
                errors.Add(inner);
                Print("Exception in " + b.GetType().Name + "." + name + ": " + inner);
            }
            return true;
        }

        static MethodInfo Find(Type type, string name, bool hasArg)
        {
            string key = hasArg ? name + "(1)" : name;
            if (!methods.TryGetValue(key, out Dictionary<Type, MethodInfo> byType)) methods[key] = byType = new Dictionary<Type, MethodInfo>();
            if (byType.TryGetValue(type, out MethodInfo found)) return found;
            for (Type t = type; t != null && t != typeof(MonoBehaviour); t = t.BaseType)
            {
                MethodInfo[] candidates = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                    .Where(x => x.Name == name && x.GetParameters().Length <= 1 && !x.IsGenericMethod).ToArray();
                found = candidates.FirstOrDefault(x => x.GetParameters().Length == (hasArg ? 1 : 0)) ?? candidates.FirstOrDefault(x => x.GetParameters().Length == 0);
                if (found != null) break;
            }
            byType[type] = found;
            return found;
        }

        // ---- coroutines and Invoke ----

        internal static Coroutine StartCoroutine(MonoBehaviour b, IEnumerator routine)
        {
            if (routine == null) return null;
            if (!b.go.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the the game object '" + b.name + "' is inactive!");
                return null;
            }
            Coroutine c = new Coroutine { owner = b, routine = routine };
            Advance(c);
            if (!c.stopped) coroutines.Add(c);
            return c;
        }

        static void Advance(Coroutine c)
        {
            try
            {
                if (!c.routine.MoveNext())
                {
                    c.stopped = true;
                    return;
                }
            }
            catch (Exception e)
            {
                errors.Add(e);
                Print("Exception in coroutine of " + c.owner.GetType().Name + ": " + e);
                c.stopped = true;
                return;
            }
            object y = c.routine.Current;
            c.wait = y;
            c.resumeFrame = y is WaitForEndOfFrame ? Time.frameCount : Time.frameCount + 1;
            if (y is WaitForSeconds s) c.waitUntil = Time.time + s.seconds;
            if (y is WaitForSecondsRealtime r) c.waitUntil = Time.unscaledTime + r.seconds;
        }

        static bool Ready(Coroutine c, bool endOfFrame)
        {
            if ((c.wait is WaitForEndOfFrame) != endOfFrame || Time.frameCount < c.resumeFrame) return false;
            switch (c.wait)
            {
                case WaitForSeconds _: return Time.time >= c.waitUntil;
                case WaitForSecondsRealtime _: return Time.unscaledTime >= c.waitUntil;
                case WaitUntil u: return u.predicate();
                case Coroutine inner: return inner.stopped;
                // Any other yield resumes on the next frame. A yielded IEnumerator is not run as a
                // nested routine here, and a yielded AsyncOperation is not waited on, unlike
                // Unity, which waits for both.
                default: return true;
            }
        }

        static void RunCoroutines(bool endOfFrame)
        {
            foreach (Coroutine c in coroutines.ToArray())
            {
                if (c.stopped || c.owner.destroyed || !c.owner.go.activeInHierarchy) c.stopped = true;
                else if (Ready(c, endOfFrame)) Advance(c);
            }
            coroutines.RemoveAll(c => c.stopped);
        }

        internal static void StopCoroutines(MonoBehaviour b)
        {
            foreach (Coroutine c in coroutines) if (c.owner == b) c.stopped = true;
        }

        internal static void Invoke(MonoBehaviour b, string method, float time) => invokes.Add((b, method, Time.time + time));
        internal static void CancelInvoke(MonoBehaviour b, string method) => invokes.RemoveAll(i => i.owner == b && (method == null || i.method == method));

        // ---- scenes ----

        internal static void QueueLoad(string name, LoadSceneMode mode, AsyncOperation op) => loads.Add((name, mode, op));

        static void Load(string name, LoadSceneMode mode)
        {
            if (!scenes.TryGetValue(name, out Action build))
            {
                Debug.LogError("Scene '" + name + "' couldn't be loaded because it has not been added to the build settings");
                return;
            }
            if (mode == LoadSceneMode.Single)
            {
                foreach (GameObject go in objects.ToArray())
                {
                    if (!go.destroyed && go.transform.parent == null && !go.keep) DestroyNow(go);
                }
                destroys.RemoveAll(d => d.target.destroyed);
                contacts.Clear();
                scene = name;
            }
            loading = true;
            built = new List<GameObject>();
            try
            {
                build();
            }
            finally
            {
                loading = false;
            }
            foreach (GameObject go in built)
            {
                foreach (MonoBehaviour b in go.components.OfType<MonoBehaviour>().ToArray())
                {
                    if (!go.destroyed && go.activeInHierarchy) Wake(b);
                }
            }
            built = null;
        }

        // ---- physics ----

        internal static List<Collider2D> Colliders() => colliders;

        internal static Camera[] Cameras() => cameras.Where(c => c.enabled && c.go.activeInHierarchy).OrderBy(c => c.depth).ThenBy(c => c.id).ToArray();

        internal static GameObject Probe()
        {
            if (probe == null)
            {
                probe = Asset(() => new GameObject("Probe"));
                probe.AddComponent<CircleCollider2D>();
                probe.AddComponent<BoxCollider2D>();
            }
            return probe;
        }

        static void StepPhysics()
        {
            float dt = Time.deltaTime;
            if (dt <= 0f) return;
            foreach (Rigidbody2D rb in bodies.ToArray())
            {
                if (rb.isKinematic || !rb.go.activeInHierarchy) continue;
                // Velocity and position are advanced with gravity fixed at −9.81 on y, and nothing
                // changes them on contact. Bodies therefore pass through each other, unlike Unity,
                // whose solver resolves collisions.
                rb.velocity += new Vector2(0f, -9.81f * rb.gravityScale * dt);
                rb.transform.position += (Vector3)(rb.velocity * dt);
            }
            var live = colliders.Where(c => c.Live).Select(c => (c, b: c.bounds, rb: c.attachedRigidbody)).ToList();
            HashSet<(int, int)> now = new HashSet<(int, int)>();
            List<(Collider2D, Collider2D)> enters = new List<(Collider2D, Collider2D)>();
            for (int i = 0; i < live.Count; i++)
            {
                for (int j = i + 1; j < live.Count; j++)
                {
                    var a = live[i];
                    var b = live[j];
                    if ((a.rb is null && b.rb is null) || ReferenceEquals(a.rb, b.rb)) continue;
                    if (Mathf.Abs(a.b.center.x - b.b.center.x) > a.b.extents.x + b.b.extents.x
                        || Mathf.Abs(a.b.center.y - b.b.center.y) > a.b.extents.y + b.b.extents.y || !a.c.Overlaps(b.c)) continue;
                    var key = a.c.id < b.c.id ? (a.c.id, b.c.id) : (b.c.id, a.c.id);
                    now.Add(key);
                    if (!contacts.Contains(key)) enters.Add((a.c, b.c));
                }
            }
            contacts = now;
            // Only OnTriggerEnter2D and OnCollisionEnter2D are sent, on the first frame of a
            // contact. The Stay and Exit messages that Unity also sends are never sent here.
            foreach (var (a, b) in enters)
            {
                if (!a.Live || !b.Live) continue;
                if (a.isTrigger || b.isTrigger)
                {
                    a.gameObject.SendMessage("OnTriggerEnter2D", b, SendMessageOptions.DontRequireReceiver);
                    b.gameObject.SendMessage("OnTriggerEnter2D", a, SendMessageOptions.DontRequireReceiver);
                }
                else
                {
                    a.gameObject.SendMessage("OnCollisionEnter2D", new Collision2D { collider = b }, SendMessageOptions.DontRequireReceiver);
                    b.gameObject.SendMessage("OnCollisionEnter2D", new Collision2D { collider = a }, SendMessageOptions.DontRequireReceiver);
                }
            }
        }

        /// <summary>A press and release over the same 3D BoxCollider sends OnMouseUpAsButton.</summary>
        static void MouseOnColliders()
        {
            // OnMouseUpAsButton is the only mouse message, and only BoxCollider components are
            // tested. Unity also sends OnMouseDown, OnMouseUp, OnMouseEnter and the other OnMouse
            // messages, and raycasts against 2D colliders as well.
            if (Input.mouseDown) mouseDownTarget = PickBox();
            if (Input.mouseUp)
            {
                BoxCollider target = PickBox();
                if (target != null && ReferenceEquals(target, mouseDownTarget)) target.gameObject.SendMessage("OnMouseUpAsButton", null, SendMessageOptions.DontRequireReceiver);
                mouseDownTarget = null;
            }
        }

        static BoxCollider PickBox()
        {
            foreach (Camera cam in Cameras().Reverse())
            {
                Vector2 p = cam.ScreenToWorldPoint(Input.mouse);
                // A hit is any box that contains the point, and the box with the lowest z wins.
                // Unity instead uses a raycast from the camera.
                BoxCollider hit = boxes.Where(c => c.enabled && c.go.activeInHierarchy && c.Contains(p)).OrderBy(c => c.transform.position.z).FirstOrDefault();
                if (hit != null) return hit;
            }
            return null;
        }
    }
}
