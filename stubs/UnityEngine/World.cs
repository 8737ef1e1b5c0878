// Stand-in for the Unity player loop: the one static world of objects, the frame and its message
// order, coroutines, destruction at the end of the frame, the plain physics step and scene loading
// through the start's scene builder.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class World
    {
        /// <summary>
        /// Every frame here lasts this fixed step and runs FixedUpdate exactly once, whereas in
        /// Unity the frame time varies and FixedUpdate may run zero or several times in one frame.
        /// </summary>
        public const float DeltaTime = 0.02f;
        /// <summary>Builds the named scene's objects, as Unity would load it; false when there is no such scene.</summary>
        public static Func<string, bool> SceneBuilder;
        /// <summary>Where Debug.Log and the scripts' exceptions go.</summary>
        public static TextWriter Log = Console.Error;
        /// <summary>Clips played through PlayClipAtPoint and PlayOneShot, for the start to report.</summary>
        public static readonly List<string> Sounds = new List<string>();
        public static bool QuitRequested;
        public static string ActiveScene = "";

        internal static double time, levelLoadTime;
        static readonly List<GameObject> objects = new List<GameObject>();
        static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
        static readonly List<Collider> colliders = new List<Collider>();
        internal static readonly List<Camera> cameras = new List<Camera>();
        static readonly List<Coroutine> coroutines = new List<Coroutine>();
        static readonly List<Object> destroyQueue = new List<Object>();
        static readonly Dictionary<(Collider, Collider), bool> contacts = new Dictionary<(Collider, Collider), bool>();
        static readonly Dictionary<(Type, string, int), MethodInfo> methods = new Dictionary<(Type, string, int), MethodInfo>();
        static bool building;
        static string pendingScene;
        static int tick, physicsTick, updateTick;

        internal static IEnumerable<GameObject> Objects() { return objects.ToArray(); }

        internal static void Register(GameObject go) { objects.Add(go); }

        internal static void Attach(GameObject go, Component c)
        {
            c.gameObject = go;
            go.components.Add(c);
            if (c is Collider col) colliders.Add(col);
            if (c is Camera cam) cameras.Add(cam);
            if (c is MonoBehaviour mb)
            {
                behaviours.Add(mb);
                if (!building && go.activeInHierarchy) Wake(mb);
            }
        }

        static void Wake(MonoBehaviour mb)
        {
            if (!mb.awoken)
            {
                mb.awoken = true;
                Send(mb, "Awake");
            }
            if (mb.enabled && mb.gameObject.activeInHierarchy && !mb.destroyed) Send(mb, "OnEnable");
        }

        // ---------------------------------------------------------------- activation
        internal static List<(MonoBehaviour, bool)> ActiveStates(GameObject go)
        {
            var list = new List<(MonoBehaviour, bool)>();
            Collect(go.transform, list);
            return list;
        }

        static void Collect(Transform t, List<(MonoBehaviour, bool)> list)
        {
            foreach (Component c in t.gameObject.components)
                if (c is MonoBehaviour mb) list.Add((mb, t.gameObject.activeInHierarchy));
            foreach (Transform child in t.children.ToArray()) Collect(child, list);
        }

        internal static void ApplyActivation(List<(MonoBehaviour, bool)> before)
        {
            if (building) return;
            foreach (var (mb, was) in before)
            {
                bool now = mb.gameObject.activeInHierarchy;
                if (now == was || mb.destroyed) continue;
                if (now) Wake(mb);
                else
                {
                    if (mb.awoken && mb.enabled) Send(mb, "OnDisable");
                    foreach (Coroutine c in coroutines) if (c.owner == mb) c.done = true;
                }
            }
        }

        // ---------------------------------------------------------------- messages
        internal static MethodInfo FindMethod(Type type, string name, int argc)
        {
            var key = (type, name, argc);
            if (methods.TryGetValue(key, out MethodInfo found)) return found;
            for (Type t = type; t != null && found == null; t = t.BaseType)
            {
                found = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                    .FirstOrDefault(m => m.Name == name && m.GetParameters().Length == argc);
            }
            methods[key] = found;
            return found;
        }

        /// <summary>Calls a message by name on one behaviour; an exception is logged with its stack and the frame goes on.</summary>
        internal static void Send(MonoBehaviour mb, string message, params object[] args)
        {
            // The method must take exactly as many parameters as the call passes, so a message
            // declared without its optional parameter, such as OnCollisionEnter(), is never called
            // here, while Unity calls it.
            MethodInfo m = FindMethod(mb.GetType(), message, args.Length);
            if (m == null) return;
            try { m.Invoke(mb, args); }
            catch (TargetInvocationException e) { LogException(e.InnerException); }
        }

        static bool Live(MonoBehaviour mb) { return !mb.destroyed && mb.enabled && mb.gameObject.activeInHierarchy; }

        /// <summary>Sends a message to every enabled behaviour of an active object.</summary>
        public static void SendMessage(GameObject go, string message, params object[] args)
        {
            foreach (Component c in go.components.ToArray())
                if (c is MonoBehaviour mb && Live(mb)) Send(mb, message, args);
        }

        static void Broadcast(string message)
        {
            foreach (MonoBehaviour mb in behaviours.ToArray())
                if (mb.started && Live(mb)) Send(mb, message);
        }

        internal static void LogException(Exception e) { Log.WriteLine(e.GetType().Name + ": " + e.Message + "\n" + e.StackTrace); }

        // ---------------------------------------------------------------- coroutines
        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            if (!owner.gameObject.activeInHierarchy)
            {
                Log.WriteLine("Coroutine couldn't be started because the game object '" + owner.name + "' is inactive!");
                return null;
            }
            var c = new Coroutine { routine = routine, owner = owner };
            coroutines.Add(c);
            Advance(c);
            return c;
        }

        static void Advance(Coroutine c)
        {
            try
            {
                if (!c.routine.MoveNext()) { c.done = true; return; }
            }
            catch (Exception e) { LogException(e); c.done = true; return; }
            c.wait = c.routine.Current;
            c.tick = tick;
            if (c.wait is WaitForSeconds w) c.until = time + w.seconds;
        }

        static void Resume(bool fixedPass)
        {
            int limit = fixedPass ? physicsTick : updateTick;
            foreach (Coroutine c in coroutines.ToArray())
            {
                if (c.done) continue;
                if (c.owner.destroyed || !c.owner.gameObject.activeInHierarchy) { c.done = true; continue; }
                if (c.tick >= limit || (c.wait is WaitForFixedUpdate) != fixedPass) continue;
                if (c.wait is WaitForSeconds && time + 1e-6 < c.until) continue;
                Advance(c);
            }
            coroutines.RemoveAll(c => c.done);
        }

        // ---------------------------------------------------------------- the frame
        /// <summary>Runs one frame of 0.02 s in Unity's order.</summary>
        public static void Frame()
        {
            Input.BeginFrame();
            InControl.InputManager.BeginFrame();
            tick++;
            StartPass();
            Broadcast("FixedUpdate");
            physicsTick = ++tick;
            PhysicsStep();
            tick++;
            Resume(true);
            tick++;
            StartPass();
            updateTick = ++tick;
            Broadcast("Update");
            tick++;
            Resume(false);
            tick++;
            Broadcast("LateUpdate");
            RenderCameras();
            // Destruction comes after LateUpdate and camera rendering in this stub, whereas Unity
            // completes it after the Update loop but before rendering.
            FlushDestroyed();
            time += DeltaTime;
            if (pendingScene != null)
            {
                string name = pendingScene;
                pendingScene = null;
                LoadNow(name);
            }
        }

        /// <summary>Runs frames for the given game time.</summary>
        public static void Run(float seconds)
        {
            int frames = (int)Math.Round(seconds / DeltaTime);
            for (int i = 0; i < frames && !QuitRequested; i++) Frame();
        }

        /// <summary>Starts every live behaviour that has not started, those added by a Start too.</summary>
        static void StartPass()
        {
            bool any = true;
            while (any)
            {
                any = false;
                foreach (MonoBehaviour mb in behaviours.ToArray())
                {
                    if (mb.started || !mb.awoken || !Live(mb)) continue;
                    mb.started = any = true;
                    Send(mb, "Start");
                }
            }
        }

        static void RenderCameras()
        {
            foreach (Camera cam in cameras.ToArray())
            {
                if (cam.destroyed || !cam.enabled || !cam.gameObject.activeInHierarchy) continue;
                Camera.current = cam;
                try { Camera.onPreCull?.Invoke(cam); }
                catch (Exception e) { LogException(e); }
                SendMessage(cam.gameObject, "OnPreCull");
                SendMessage(cam.gameObject, "OnPreRender");
                SendMessage(cam.gameObject, "OnPostRender");
            }
            Camera.current = null;
        }

        // ---------------------------------------------------------------- destruction
        internal static void QueueDestroy(Object o)
        {
            if ((object)o == null || o.destroyed || o.destroyQueued) return;
            o.destroyQueued = true;
            destroyQueue.Add(o);
        }

        static void FlushDestroyed()
        {
            while (destroyQueue.Count > 0)
            {
                Object[] batch = destroyQueue.ToArray();
                destroyQueue.Clear();
                foreach (Object o in batch)
                {
                    if (o is GameObject go) DestroyTree(go, true);
                    else if (o is Component c && !c.destroyed) DestroyComponent(c);
                }
            }
        }

        static void DestroyTree(GameObject go, bool detach)
        {
            if (go.destroyed) return;
            foreach (Transform child in go.transform.children.ToArray()) DestroyTree(child.gameObject, false);
            foreach (Component c in go.components.ToArray()) DestroyComponent(c);
            if (detach && go.transform.parentValue != null) go.transform.parentValue.children.Remove(go.transform);
            go.destroyed = true;
            objects.Remove(go);
        }

        static void DestroyComponent(Component c)
        {
            if (c is MonoBehaviour mb && mb.awoken && Live(mb))
            {
                Send(mb, "OnDisable");
                Send(mb, "OnDestroy");
            }
            c.destroyed = true;
            if (!(c is Transform)) c.gameObject.components.Remove(c);
            if (c is MonoBehaviour m) behaviours.Remove(m);
            if (c is Collider col) colliders.Remove(col);
            if (c is Camera cam) cameras.Remove(cam);
        }

        // ---------------------------------------------------------------- scenes
        internal static void RequestLoad(string name) { pendingScene = name; }

        /// <summary>Loads a scene at once: every object not kept by DontDestroyOnLoad goes, then the builder makes the new one.</summary>
        public static bool LoadNow(string name)
        {
            // The current scene is torn down before the builder says whether the scene exists, so
            // an unknown name leaves an empty world with ActiveScene set to that name; Unity logs
            // the same error but keeps the current scene.
            foreach (GameObject go in objects.ToArray())
                if (go.transform.parentValue == null && !go.dontDestroy) DestroyTree(go, true);
            FlushDestroyed();
            coroutines.RemoveAll(c => c.owner.destroyed);
            foreach (var key in contacts.Keys.ToArray())
                if (key.Item1.destroyed || key.Item2.destroyed) contacts.Remove(key);
            levelLoadTime = time;
            ActiveScene = name;
            building = true;
            bool ok;
            try { ok = SceneBuilder != null && SceneBuilder(name); }
            finally { building = false; }
            foreach (MonoBehaviour mb in behaviours.ToArray())
                if (!mb.awoken && !mb.destroyed && mb.gameObject.activeInHierarchy) Wake(mb);
            if (!ok) Log.WriteLine("Scene '" + name + "' couldn't be loaded because it has not been added to the build settings.");
            return ok;
        }

        /// <summary>Empties the world, persistent objects too, and sets the clock back to 0.</summary>
        public static void Reset()
        {
            foreach (GameObject go in objects.ToArray())
                if (go.transform.parentValue == null) DestroyTree(go, true);
            destroyQueue.Clear();
            coroutines.Clear();
            contacts.Clear();
            Sounds.Clear();
            pendingScene = null;
            QuitRequested = false;
            time = levelLoadTime = 0;
        }

        // ---------------------------------------------------------------- prefabs and clones
        /// <summary>Takes an object and its children out of the running scene, to serve as a prefab.</summary>
        public static GameObject MakePrefab(GameObject go)
        {
            foreach (Transform t in go.GetComponentsInTree())
            {
                objects.Remove(t.gameObject);
                foreach (Component c in t.gameObject.components)
                {
                    if (c is MonoBehaviour mb) behaviours.Remove(mb);
                    if (c is Collider col) colliders.Remove(col);
                    if (c is Camera cam) cameras.Remove(cam);
                }
            }
            return go;
        }

        static IEnumerable<Transform> GetComponentsInTree(this GameObject go)
        {
            yield return go.transform;
            foreach (Transform child in go.transform.children)
                foreach (Transform t in child.gameObject.GetComponentsInTree()) yield return t;
        }

        internal static GameObject CloneTree(GameObject source, Transform parent, Dictionary<Object, Object> map)
        {
            bool wasBuilding = building;
            building = true;
            var go = new GameObject(parent == null ? source.name + "(Clone)" : source.name);
            go.tag = source.tag;
            go.layer = source.layer;
            go.activeSelfValue = source.activeSelfValue;
            go.transform.CopyFrom(source.transform);
            if (parent != null)
            {
                go.transform.parentValue = parent;
                parent.children.Add(go.transform);
            }
            map[source] = go;
            map[source.transform] = go.transform;
            foreach (Component c in source.components)
            {
                if (c is Transform) continue;
                // The shallow copy carries every field, private and non-serialized ones too,
                // whereas Unity's Instantiate copies only serialized fields and leaves the rest at
                // their defaults; lists and arrays here stay the same instances as the original's.
                var copy = (Component)c.ShallowCopy();
                copy.destroyed = copy.destroyQueued = false;
                if (copy is MonoBehaviour mb) { mb.awoken = false; mb.started = false; }
                Attach(go, copy);
                copy.CopyFrom(c);
                map[c] = copy;
            }
            foreach (Transform child in source.transform.children) CloneTree(child.gameObject, go.transform, map);
            building = wasBuilding;
            return go;
        }

        /// <summary>Points the clone's references into its own copy, as Unity does, then wakes it.</summary>
        internal static void FinishClone(GameObject clone, Dictionary<Object, Object> map)
        {
            foreach (Object o in map.Values)
            {
                if (!(o is Component c) || c is Transform) continue;
                for (Type t = c.GetType(); t != typeof(Component); t = t.BaseType)
                {
                    foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    {
                        // Only fields that hold an Object directly are pointed into the clone;
                        // elements of arrays and lists keep pointing at the original, whereas
                        // Unity also remaps references inside serialized arrays and lists.
                        if (typeof(Object).IsAssignableFrom(f.FieldType) && f.GetValue(c) is Object v && map.TryGetValue(v, out Object mapped))
                            f.SetValue(c, mapped);
                    }
                }
            }
            if (building) return;
            foreach (Object o in map.Values)
                if (o is MonoBehaviour mb && mb.gameObject.activeInHierarchy) Wake(mb);
        }

        // ---------------------------------------------------------------- physics
        static Rigidbody BodyOf(Collider c) { return c.gameObject.GetComponentInParent<Rigidbody>(); }

        static void PhysicsStep()
        {
            foreach (GameObject go in objects.ToArray())
            {
                Rigidbody rb = go.GetComponent<Rigidbody>();
                if (rb == null || rb.isKinematic || !go.activeInHierarchy) continue;
                // Velocity changes here only by drag: no gravity is added and overlapping bodies
                // are not pushed apart, unlike Unity, where a non-kinematic body using gravity
                // falls and colliders block each other.
                Vector3 step = rb.velocity * DeltaTime;
                RigidbodyConstraints k = rb.constraints;
                if ((k & RigidbodyConstraints.FreezePositionX) != 0) step.x = 0;
                if ((k & RigidbodyConstraints.FreezePositionY) != 0) step.y = 0;
                if ((k & RigidbodyConstraints.FreezePositionZ) != 0) step.z = 0;
                go.transform.position += step;
                // Drag after the move, as Unity applies it; a body that has all but stopped sleeps.
                rb.velocity *= Mathf.Clamp01(1 - rb.drag * DeltaTime);
                if (rb.velocity.sqrMagnitude < 1e-4f) rb.velocity = Vector3.zero;
            }

            var live = colliders.Where(c => c.enabled && c.gameObject.activeInHierarchy).ToList();
            var bodies = live.Select(BodyOf).ToList();
            var boxes = live.Select(c => c.WorldBounds()).ToList();
            var now = new Dictionary<(Collider, Collider), bool>();
            for (int i = 0; i < live.Count; i++)
            {
                for (int j = i + 1; j < live.Count; j++)
                {
                    Rigidbody a = bodies[i], b = bodies[j];
                    if (a == null && b == null) continue;
                    if (a != null && a == b) continue;
                    bool trigger = live[i].isTrigger || live[j].isTrigger;
                    if (!trigger && !(a != null && !a.isKinematic) && !(b != null && !b.isKinematic)) continue;
                    if (!Collider.Overlap(live[i], boxes[i], live[j], boxes[j])) continue;
                    now[(live[i], live[j])] = trigger;
                }
            }

            foreach (var pair in now)
            {
                bool had = contacts.TryGetValue(pair.Key, out bool wasTrigger) && wasTrigger == pair.Value;
                if (!had) Contact(pair.Key, pair.Value, "Enter");
                Contact(pair.Key, pair.Value, "Stay");
            }
            foreach (var pair in contacts)
            {
                if (now.TryGetValue(pair.Key, out bool isTrigger) && isTrigger == pair.Value) continue;
                Collider x = pair.Key.Item1, y = pair.Key.Item2;
                // A collider that was switched off or destroyed leaves without a message, as in Unity.
                if (x.destroyed || y.destroyed || !x.enabled || !y.enabled || !x.gameObject.activeInHierarchy || !y.gameObject.activeInHierarchy) continue;
                Contact(pair.Key, pair.Value, "Exit");
            }
            contacts.Clear();
            foreach (var pair in now) contacts[pair.Key] = pair.Value;
        }

        static void Contact((Collider, Collider) pair, bool trigger, string phase)
        {
            Deliver(pair.Item1, pair.Item2, trigger, phase);
            Deliver(pair.Item2, pair.Item1, trigger, phase);
        }

        /// <summary>The message goes to the collider's own object and to its Rigidbody's object where that is a parent.</summary>
        static void Deliver(Collider self, Collider other, bool trigger, string phase)
        {
            if (self.destroyed || other.destroyed) return;
            object arg = other;
            if (!trigger)
            {
                Rigidbody otherBody = BodyOf(other);
                GameObject otherObject = otherBody != null ? otherBody.gameObject : other.gameObject;
                arg = new Collision(otherObject);
            }
            string message = (trigger ? "OnTrigger" : "OnCollision") + phase;
            // Disabled behaviours get no collision or trigger messages here, since SendMessage
            // skips them; Unity sends these messages to disabled MonoBehaviours too.
            SendMessage(self.gameObject, message, arg);
            Rigidbody body = BodyOf(self);
            if (body != null && body.gameObject != self.gameObject) SendMessage(body.gameObject, message, arg);
        }
    }
}
