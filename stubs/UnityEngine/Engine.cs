// Stand-in for the Unity player loop: scenes the host registers, the per-frame order (fixed steps
// with trigger messages, Update, coroutines, LateUpdate, destroys, scene loads), script messages,
// coroutines, Instantiate with reference remapping, and plain box physics. The host drives Frame.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.Events;

namespace UnityEngine
{
    public static class Engine
    {
        static readonly List<GameObject> objects = new List<GameObject>();
        static readonly List<Coroutine> coroutines = new List<Coroutine>();
        static readonly List<Object> toDestroy = new List<Object>();
        static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>(StringComparer.OrdinalIgnoreCase);
        static readonly Dictionary<(Type, string, int), MethodInfo> methods = new Dictionary<(Type, string, int), MethodInfo>();
        static HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();
        static string pendingScene;
        static int building, orderCounter;
        static double fixedAccumulator;

        public static string ActiveScene { get; private set; }
        public static bool QuitRequested { get; internal set; }

        public static void RegisterScene(string name, Action build) => scenes[name] = build;
        internal static void RequestScene(string name) => pendingScene = name;

        /// <summary>Builds a scene at once: every object not kept by DontDestroyOnLoad goes first.</summary>
        public static void LoadScene(string name)
        {
            if (!scenes.TryGetValue(name, out Action build))
                throw new ArgumentException("Scene '" + name + "' couldn't be loaded because it has not been added to the build settings");
            foreach (GameObject go in LiveObjects().Where(g => g.transform.parent == null && !g.persistent).ToList())
                DestroyNow(go);
            ActiveScene = name;
            building++;
            try { build(); }
            finally { building--; }
            foreach (GameObject go in LiveObjects().Where(g => g.transform.parent == null).ToList())
                if (go.activeInHierarchy) Activate(go, false);
        }

        /// <summary>Takes an object the host built out of the scene, as a prefab asset.</summary>
        public static GameObject MakeAsset(GameObject go)
        {
            foreach (Transform t in go.GetComponentsInChildren<Transform>(true))
            {
                t.gameObject.isAsset = true;
                objects.Remove(t.gameObject);
            }
            return go;
        }

        internal static void Register(GameObject go)
        {
            go.order = orderCounter++;
            objects.Add(go);
        }

        internal static IEnumerable<GameObject> LiveObjects() => objects.Where(g => !g.destroyed && !g.isAsset);

        internal static IEnumerable<Object> FindObjects(Type type)
            => LiveObjects().Where(g => g.activeInHierarchy).ToList()
                .SelectMany(g => g.components.Where(c => !c.destroyed && type.IsInstanceOfType(c)));

        static IEnumerable<Behaviour> Behaviours()
            => LiveObjects().Where(g => g.activeInHierarchy).ToList().SelectMany(g => g.components.OfType<Behaviour>().ToList());

        // ---------------------------------------------------------------- lifecycle

        internal static void ComponentAdded(Component c)
        {
            if (building == 0 && !c.gameObject.isAsset && c.gameObject.activeInHierarchy && c is Behaviour b)
                Awaken(b);
        }

        static void Awaken(Behaviour b)
        {
            b.awoken = true;
            SendMessage(b, "Awake");
            if (b.enabled && b.gameObject.activeInHierarchy) SendMessage(b, "OnEnable");
        }

        internal static void HierarchyActivationChanged(GameObject go, bool active)
        {
            if (building > 0 || go.isAsset) return;
            if (active) Activate(go, true);
            else
            {
                Deactivate(go);
                foreach (Coroutine c in coroutines.Where(c => c.owner.gameObject != null && !c.owner.gameObject.activeInHierarchy)) c.done = true;
            }
        }

        static void Activate(GameObject go, bool enableEvents)
        {
            foreach (Behaviour b in go.components.OfType<Behaviour>().ToList())
            {
                if (b.destroyed || !go.activeInHierarchy) continue;
                if (!b.awoken) Awaken(b);
                else if (enableEvents && b.enabled) SendMessage(b, "OnEnable");
            }
            foreach (Transform child in go.transform.children.ToList())
                if (child.gameObject.activeSelf) Activate(child.gameObject, enableEvents);
        }

        static void Deactivate(GameObject go)
        {
            foreach (Behaviour b in go.components.OfType<Behaviour>().ToList())
                if (b.awoken && b.enabled) SendMessage(b, "OnDisable");
            foreach (Transform child in go.transform.children.ToList())
                if (child.gameObject.activeSelf) Deactivate(child.gameObject);
        }

        internal static void DontDestroyOnLoad(Object target)
        {
            GameObject go = target as GameObject ?? (target as Component)?.gameObject;
            if (go != null) go.transform.root.gameObject.persistent = true;
        }

        internal static void Destroy(Object obj)
        {
            if (obj == null || toDestroy.Contains(obj)) return;
            toDestroy.Add(obj);
        }

        static void ProcessDestroys()
        {
            while (toDestroy.Count > 0)
            {
                Object o = toDestroy[0];
                toDestroy.RemoveAt(0);
                if (o == null) continue;
                if (o is GameObject go) DestroyNow(go);
                else if (o is Component c)
                {
                    if (c is Behaviour b && b.awoken)
                    {
                        if (b.enabled && c.gameObject.activeInHierarchy) SendMessage(b, "OnDisable");
                        SendMessage(b, "OnDestroy");
                    }
                    c.gameObject.components.Remove(c);
                    c.destroyed = true;
                }
                else o.destroyed = true;
            }
        }

        static void DestroyNow(GameObject go)
        {
            if (go.activeInHierarchy) Deactivate(go);
            foreach (Transform t in go.GetComponentsInChildren<Transform>(true))
            {
                foreach (Behaviour b in t.gameObject.components.OfType<Behaviour>().Where(b => b.awoken).ToList())
                    SendMessage(b, "OnDestroy");
                foreach (Component c in t.gameObject.components) c.destroyed = true;
                t.gameObject.destroyed = true;
                objects.Remove(t.gameObject);
            }
            go.transform.parentTf?.children.Remove(go.transform);
            foreach (Coroutine c in coroutines.Where(c => c.owner.destroyed)) c.done = true;
        }

        // ---------------------------------------------------------------- messages

        internal static MethodInfo FindMethod(Type type, string name, int parameters)
        {
            var key = (type, name, parameters);
            if (methods.TryGetValue(key, out MethodInfo found)) return found;
            for (Type t = type; t != null && t != typeof(Object); t = t.BaseType)
            {
                found = t.GetMethods(BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
                    .FirstOrDefault(m => m.Name == name && m.GetParameters().Length == parameters);
                if (found != null) break;
            }
            return methods[key] = found;
        }

        /// <summary>Calls a script message by name; an exception is logged and the frame goes on, as in Unity.</summary>
        internal static void SendMessage(Component target, string name, params object[] args)
        {
            MethodInfo m = FindMethod(target.GetType(), name, args.Length);
            if (m == null) return;
            object result = Call(target, m, args.Length == 0 ? null : args);
            if (result is IEnumerator routine && target is MonoBehaviour mb) StartCoroutine(mb, routine, null);
        }

        internal static object Call(object target, MethodBase m, object[] args)
        {
            try { return m.Invoke(target, args); }
            catch (TargetInvocationException e)
            {
                Debug.LogException(e.InnerException);
                return null;
            }
        }

        /// <summary>Sends a method name to every script on an object, as animation events do.</summary>
        internal static void SendMessageToObject(GameObject go, string name)
        {
            foreach (MonoBehaviour mb in go.components.OfType<MonoBehaviour>().ToList()) SendMessage(mb, name);
        }

        // ---------------------------------------------------------------- coroutines

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine, string methodName)
        {
            if (routine == null) return null;
            if (owner.gameObject != null && !owner.gameObject.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the the game object '" + owner.name + "' is inactive!");
                return null;
            }
            var c = new Coroutine { owner = owner, routine = routine, methodName = methodName };
            c.stack.Push(routine);
            coroutines.Add(c);
            Advance(c);
            return c;
        }

        internal static void StopCoroutines(MonoBehaviour owner, Func<Coroutine, bool> which)
        {
            foreach (Coroutine c in coroutines.Where(c => c.owner == (object)owner && which(c))) c.done = true;
        }

        static void Advance(Coroutine c)
        {
            while (!c.done)
            {
                IEnumerator top = c.stack.Peek();
                bool moved;
                try { moved = top.MoveNext(); }
                catch (Exception e)
                {
                    Debug.LogException(e);
                    c.done = true;
                    return;
                }
                if (c.done) return;
                if (!moved)
                {
                    c.stack.Pop();
                    if (c.stack.Count == 0) c.done = true;
                    continue;
                }
                object y = top.Current;
                if (y is IEnumerator nested) { c.stack.Push(nested); continue; }
                c.waitFor = y;
                c.yieldFrame = Time.frameCount;
                if (y is WaitForSeconds w) c.waitUntil = Time.time + w.seconds;
                else if (y is WaitForSecondsRealtime r) c.waitUntil = Time.realtimeSinceStartup + r.seconds;
                return;
            }
        }

        static bool Ready(Coroutine c)
        {
            if (Time.frameCount <= c.yieldFrame) return false;
            switch (c.waitFor)
            {
                case WaitForSeconds _: return Time.time >= c.waitUntil;
                case WaitForSecondsRealtime _: return Time.realtimeSinceStartup >= c.waitUntil;
                case Coroutine other: return other.done;
                // Any other yielded value resumes in the next frame's coroutine pass after Update,
                // so WaitForFixedUpdate and WaitForEndOfFrame do not wait for the physics step or
                // the end of the frame as they do in Unity.
                default: return true;
            }
        }

        static void RunCoroutines()
        {
            foreach (Coroutine c in coroutines.ToList())
            {
                if (c.done) continue;
                if (c.owner.destroyed || (c.owner.gameObject != null && !c.owner.gameObject.activeInHierarchy)) c.done = true;
                else if (Ready(c)) Advance(c);
            }
            coroutines.RemoveAll(c => c.done);
        }

        // ---------------------------------------------------------------- frames

        /// <summary>Runs one frame of dt real seconds; true when it ended by loading a scene.</summary>
        public static bool Frame(float dt)
        {
            Time.frameCount++;
            Time.unscaledDeltaTime = dt;
            Time.realtimeSinceStartup += dt;
            // A long frame is not clipped: dt times timeScale is added whole, unlike Unity, which
            // caps deltaTime at Time.maximumDeltaTime. The fixed loop below then runs at most 50
            // steps and keeps the rest of the time in the accumulator for later frames.
            Time.frameDelta = dt * Time.timeScale;
            Time.time += Time.frameDelta;
            RunStarts();
            if (Time.timeScale > 0 && Time.fixedDeltaTime > 0)
            {
                fixedAccumulator += Time.frameDelta;
                for (int steps = 0; fixedAccumulator >= Time.fixedDeltaTime && steps < 50; steps++)
                {
                    fixedAccumulator -= Time.fixedDeltaTime;
                    Time.inFixedStep = true;
                    Broadcast("FixedUpdate");
                    PhysicsStep();
                    Time.inFixedStep = false;
                }
            }
            RunStarts();
            Broadcast("Update");
            RunCoroutines();
            Broadcast("LateUpdate");
            Input.EndFrame();
            ProcessDestroys();
            if (pendingScene != null)
            {
                string name = pendingScene;
                pendingScene = null;
                LoadScene(name);
                ProcessDestroys();
                return true;
            }
            return false;
        }

        static void RunStarts()
        {
            foreach (Behaviour b in Behaviours().Where(b => b.awoken && !b.started).ToList())
            {
                if (b.destroyed || !b.enabled || !b.gameObject.activeInHierarchy || b.started) continue;
                b.started = true;
                SendMessage(b, "Start");
            }
        }

        static void Broadcast(string message)
        {
            foreach (Behaviour b in Behaviours().Where(b => b.started).ToList())
                if (!b.destroyed && b.enabled && b.gameObject.activeInHierarchy) SendMessage(b, message);
        }

        // ---------------------------------------------------------------- physics

        internal static IEnumerable<Collider> Colliders()
            => LiveObjects().Where(g => g.activeInHierarchy).SelectMany(g => g.components.OfType<Collider>()).Where(c => c.enabled).ToList();

        static void PhysicsStep()
        {
            var now = new HashSet<(Collider, Collider)>();
            List<Collider> all = Colliders().ToList();
            var boxes = all.Select(c => c.WorldBounds()).ToList();
            for (int i = 0; i < all.Count; i++)
                for (int j = i + 1; j < all.Count; j++)
                {
                    Collider a = all[i], b = all[j];
                    // Pairs where neither collider is a trigger are skipped, so solid colliders
                    // never block each other and OnCollision messages are never sent, unlike
                    // Unity.
                    if (!a.isTrigger && !b.isTrigger) continue;
                    Rigidbody ra = a.attachedRigidbody, rb = b.attachedRigidbody;
                    if ((ra == null && rb == null) || (ra != null && ra == rb)) continue;
                    if (boxes[i].Intersects(boxes[j])) now.Add((a, b));
                }
            foreach (var pair in now)
                SendTrigger(pair, touching.Contains(pair) ? "OnTriggerStay" : "OnTriggerEnter");
            foreach (var pair in touching.Where(p => !now.Contains(p)).ToList())
                if (Alive(pair.Item1) && Alive(pair.Item2)) SendTrigger(pair, "OnTriggerExit");
            touching = now;
        }

        static bool Alive(Collider c) => c != null && c.enabled && c.gameObject.activeInHierarchy;

        static void SendTrigger((Collider a, Collider b) pair, string message)
        {
            Deliver(pair.a, pair.b, message);
            Deliver(pair.b, pair.a, message);
        }

        static void Deliver(Collider self, Collider other, string message)
        {
            var targets = new List<GameObject> { self.gameObject };
            Rigidbody body = self.attachedRigidbody;
            if (body != null && body.gameObject != self.gameObject) targets.Add(body.gameObject);
            foreach (GameObject go in targets)
                foreach (MonoBehaviour mb in go.components.OfType<MonoBehaviour>().Where(m => m.awoken).ToList())
                    if (!mb.destroyed && go.activeInHierarchy) SendMessage(mb, message, other);
        }

        // ---------------------------------------------------------------- Instantiate

        internal static Object Instantiate(Object original, Transform parent, bool worldPositionStays)
        {
            if (original == null) throw new ArgumentException("The Object you want to instantiate is null.");
            GameObject source = original as GameObject ?? (original as Component)?.gameObject;
            // Only game objects and components can be copied here; Unity also instantiates assets
            // such as materials.
            if (source == null) throw new NotSupportedException("Instantiate copies game objects and components only");
            var map = new Dictionary<Object, Object>();
            GameObject copy;
            building++;
            try
            {
                copy = CloneTree(source, null, map);
                copy.name = source.name + "(Clone)";
                foreach (var pair in map.ToList())
                    if (pair.Key is Component c) CopyFields(c, pair.Value, map);
                if (parent != null) copy.transform.SetParent(parent, worldPositionStays);
            }
            finally { building--; }
            if (copy.activeInHierarchy) Activate(copy, false);
            return map[original];
        }

        static GameObject CloneTree(GameObject source, Transform parent, Dictionary<Object, Object> map)
        {
            var go = new GameObject(source.name) { tag = source.tag, layer = source.layer };
            go.activeSelfFlag = source.activeSelfFlag;
            map[source] = go;
            if (source.transform is RectTransform) go.AddComponentInternal(typeof(RectTransform));
            map[source.transform] = go.transform;
            if (parent != null)
            {
                go.transform.parentTf = parent;
                parent.children.Add(go.transform);
            }
            foreach (Component c in source.components.Skip(1).Where(c => !c.destroyed))
                map[c] = go.AddComponentInternal(c.GetType());
            foreach (Transform child in source.transform.children)
                CloneTree(child.gameObject, go.transform, map);
            return go;
        }

        static void CopyFields(object source, object target, Dictionary<Object, Object> map)
        {
            for (Type t = source.GetType(); t != null && t != typeof(Object) && t != typeof(object); t = t.BaseType)
                foreach (FieldInfo f in t.GetFields(BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
                {
                    if (f.Attributes.HasFlag(FieldAttributes.NotSerialized) || f.IsInitOnly || typeof(Delegate).IsAssignableFrom(f.FieldType)) continue;
                    if (!f.IsPublic && f.GetCustomAttribute<SerializeField>() == null) continue;
                    f.SetValue(target, CopyValue(f.GetValue(source), map));
                }
        }

        static object CopyValue(object value, Dictionary<Object, Object> map)
        {
            switch (value)
            {
                case null: return null;
                case Object o: return map.TryGetValue(o, out Object mapped) ? mapped : o;
                case string _: return value;
                case ValueType _: return value;
                case Delegate _: return null;
                case UnityEventBase e: return e.CloneFor(o => map.TryGetValue(o, out Object m) ? m : o);
                case Array a:
                    Array arr = Array.CreateInstance(a.GetType().GetElementType(), a.Length);
                    for (int i = 0; i < a.Length; i++) arr.SetValue(CopyValue(a.GetValue(i), map), i);
                    return arr;
                case IList list:
                    var copyList = (IList)Activator.CreateInstance(list.GetType());
                    foreach (object item in list) copyList.Add(CopyValue(item, map));
                    return copyList;
            }
            // An object of a class without [Serializable] is shared by reference between the
            // original and the copy, unlike Unity, which does not copy such fields, so the copy
            // keeps its own initial value.
            if (value.GetType().GetCustomAttribute<SerializableAttribute>() == null) return value;
            object copy = Activator.CreateInstance(value.GetType(), true);
            CopyFields(value, copy, map);
            return copy;
        }
    }
}
