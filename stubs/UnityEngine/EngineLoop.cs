// Stand-in for the Unity engine: the player loop. Not Unity API: the host (player stand-in, tests) drives the
// game through it, one fixed frame at a time, and feeds it keys, typed text and Android answers.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public static class EngineLoop
    {
        // seconds of game time per frame (Time.deltaTime)
        public const float FixedStep = Time.Step;
        internal const double TimeEpsilon = 1e-6;

        // every live GameObject (scene objects and prefabs) in creation order
        static readonly List<GameObject> objects = new List<GameObject>();
        static readonly List<MonoBehaviour> pendingStart = new List<MonoBehaviour>();
        static readonly List<Coroutine> coroutines = new List<Coroutine>();
        static readonly List<InvokeEntry> invokes = new List<InvokeEntry>();
        static readonly List<Object> pendingDestroy = new List<Object>();
        static readonly List<string[]> androidMessages = new List<string[]>();

        internal static int frameCount;
        static System.Threading.Thread mainThread;

        // True on the thread that steps the frames (Unity's main thread), or before any frame.
        internal static bool OnMainThread
        {
            get { return mainThread == null || mainThread == System.Threading.Thread.CurrentThread; }
        }

        // Set by Application.Quit.
        public static bool QuitRequested { get; internal set; }

        // The number of frames begun since the start (or the last Reset).
        public static int FrameCount
        {
            get { return frameCount; }
        }

        // Exceptions thrown by the game's messages, coroutines and invokes; logged and otherwise ignored, as Unity does.
        public static readonly List<Exception> Exceptions = new List<Exception>();

        // ---- host API ----

        // Runs one frame.
        public static void Step()
        {
            frameCount++;
            mainThread = System.Threading.Thread.CurrentThread;
            WWW.WaitPending();
            Input.BeginFrame();
            DeliverAndroidMessages();
            RunStarts();
            CallOnRunning("Update");
            RunCoroutines();
            RunInvokes();
            CallOnRunning("LateUpdate");
            RunOnGUI();
            // Trigger messages come after Update, LateUpdate and OnGUI here; in Unity physics and
            // its trigger messages run before Update.
            Triggers.Check();
            RunDestroys();
            Time.timeD = (double)frameCount / Time.FramesPerSecond;
            Input.EndFrame();
        }

        // Key changes and typed text become visible in the next frame (one change per key and frame).
        public static void Press(KeyCode key)
        {
            Input.queuedKeys.Add(new KeyValuePair<KeyCode, bool>(key, true));
        }

        public static void Release(KeyCode key)
        {
            Input.queuedKeys.Add(new KeyValuePair<KeyCode, bool>(key, false));
        }

        public static void Type(string text)
        {
            Input.queuedText += text;
        }

        // What the Android side sends with UnityPlayer.UnitySendMessage: delivered at the start of the next frame
        // as GameObject.Find(objectName).SendMessage(methodName, message).
        public static void UnitySendMessage(string objectName, string methodName, string message)
        {
            lock (androidMessages)
                androidMessages.Add(new[] { objectName, methodName, message });
        }

        // A new GameObject outside the scene, for building a prefab (what Resources.loader returns) or a scene
        // before AddToScene: no messages run on it or on the objects put under it, GameObject.Find does not see it.
        public static GameObject NewPrefab(string name)
        {
            return GameObject.CreateDetached(name);
        }

        // Puts trees made with NewPrefab into the scene, as a scene load does: all of them are in the scene
        // before Awake and OnEnable run on them (roots in the given order, each depth first).
        public static void AddToScene(params GameObject[] prefabRoots)
        {
            foreach (GameObject root in prefabRoots)
            {
                if (root == null || !root.isAsset || root.transform.parent != null)
                    throw new ArgumentException("AddToScene takes roots of trees made with NewPrefab");
            }
            MoveIntoScene(prefabRoots);
        }

        // Loads the scene <Application.dataPath>/Scenes/<name>.json (a layout file, stubs/LAYOUT.md) into the scene,
        // as the player loads its first scene: all its objects are in before Awake and OnEnable run on the active
        // ones (roots in file order, each depth first); Start comes before their first Update, in the next Step.
        // What is already in the scene stays. Throws FileNotFoundException / InvalidDataException for a missing or
        // wrong file (nothing of it is then in the scene). Returns the scene's roots.
        public static GameObject[] LoadScene(string name)
        {
            string file = System.IO.Path.Combine(Application.dataPath, "Scenes", name + ".json");
            if (!System.IO.File.Exists(file))
                throw new System.IO.FileNotFoundException("no scene \"" + name + "\": " + file + " does not exist", file);
            GameObject[] roots = Layout.BuildScene(file);
            AddToScene(roots);
            return roots;
        }

        // The scene's root objects (active or not), in creation order.
        public static GameObject[] SceneRoots()
        {
            var list = new List<GameObject>();
            foreach (GameObject go in objects)
            {
                if (go.transform.parentField == null && !go.isAsset && !go.destroyed)
                    list.Add(go);
            }
            return list.ToArray();
        }

        // Destroys every scene object at once (OnDisable/OnDestroy run) and forgets time, input, invokes,
        // coroutines, queued Android answers, the PlayerPrefs cache, the billing answer and the quit request.
        // Prefabs (made with NewPrefab) and Resources.loader stay.
        public static void Reset()
        {
            // (an OnDestroy that makes new objects gets those destroyed too)
            for (int round = 0; round < 10 && SceneRoots().Length > 0; round++)
            {
                foreach (GameObject go in SceneRoots())
                    DestroyNow(go);
            }
            pendingStart.Clear();
            coroutines.Clear();
            invokes.Clear();
            pendingDestroy.Clear();
            lock (androidMessages)
                androidMessages.Clear();
            Input.Clear();
            Event.current = null;
            Triggers.Clear();
            frameCount = 0;
            Time.timeD = 0;
            PlayerPrefs.ClearCache();
            AndroidJavaObject.PayAnswer = AndroidJavaObject.DefaultPayAnswer;
            Application.targetFrameRate = -1;
            QuitRequested = false;
            Exceptions.Clear();
        }

        // ---- the scene ----

        internal static void Register(GameObject go)
        {
            objects.Add(go);
        }

        // Objects of the scene, roots in creation order, each followed by its children (depth first).
        internal static List<GameObject> SceneObjects()
        {
            var list = new List<GameObject>();
            foreach (GameObject go in SceneRoots())
                AddTree(go, list);
            return list;
        }

        static void AddTree(GameObject go, List<GameObject> list)
        {
            list.Add(go);
            foreach (Transform child in go.transform.children)
                AddTree(child.gameObject, list);
        }

        static List<GameObject> Subtree(GameObject go)
        {
            var list = new List<GameObject>();
            AddTree(go, list);
            return list;
        }

        static List<MonoBehaviour> Behaviours(GameObject go)
        {
            var list = new List<MonoBehaviour>();
            foreach (Component c in go.components)
            {
                MonoBehaviour b = c as MonoBehaviour;
                if (b != null && !b.destroyed)
                    list.Add(b);
            }
            return list;
        }

        // ---- activation and messages ----

        static void Message(MonoBehaviour b, string name)
        {
            var m = Messages.FindMethod(b.GetType(), name, 0);
            if (m != null)
                Messages.Call(b, m, null);
        }

        internal static void ReportException(Exception e)
        {
            Debug.LogException(e);
            Exceptions.Add(e);
        }

        // Applies a change to the hierarchy (activation, parent, entering the scene), then sends Awake/OnEnable to
        // what became active in the hierarchy and OnDisable to what stopped being active.
        internal static void ChangeHierarchy(GameObject root, Action change)
        {
            ChangeHierarchy(new[] { root }, change);
        }

        static void ChangeHierarchy(GameObject[] roots, Action change)
        {
            var before = new List<KeyValuePair<GameObject, bool>>();
            foreach (GameObject root in roots)
            {
                foreach (GameObject go in Subtree(root))
                    before.Add(new KeyValuePair<GameObject, bool>(go, go.activeInHierarchy));
            }
            change();
            foreach (var entry in before)
            {
                GameObject go = entry.Key;
                if (go.destroyed)
                    continue;
                bool now = go.activeInHierarchy;
                if (entry.Value && !now)
                    Deactivated(go);
                else if (!entry.Value && now)
                    Activated(go);
            }
        }

        internal static void MoveIntoScene(params GameObject[] roots)
        {
            ChangeHierarchy(roots, () =>
            {
                foreach (GameObject root in roots)
                    root.isAsset = false;
            });
        }

        static void Activated(GameObject go)
        {
            foreach (MonoBehaviour b in Behaviours(go))
            {
                if (!go.activeInHierarchy)
                    return;
                if (b.destroyed)
                    continue;
                if (!b.awoken)
                    Awaken(b);
                else if (b.enabled)
                    Message(b, "OnEnable");
            }
        }

        static void Deactivated(GameObject go)
        {
            foreach (MonoBehaviour b in Behaviours(go))
            {
                StopCoroutines(b, null);
                if (b.awoken && b.enabled && !b.destroyed)
                    Message(b, "OnDisable");
            }
        }

        static void Awaken(MonoBehaviour b)
        {
            b.awoken = true;
            pendingStart.Add(b);
            Message(b, "Awake");
            if (!b.destroyed && b.enabled && b.gameObject.activeInHierarchy)
                Message(b, "OnEnable");
        }

        internal static void ComponentAdded(Component c)
        {
            MonoBehaviour b = c as MonoBehaviour;
            if (b != null && b.gameObject.activeInHierarchy)
                Awaken(b);
        }

        internal static void EnabledChanged(Behaviour behaviour)
        {
            MonoBehaviour b = behaviour as MonoBehaviour;
            if (b == null || !b.awoken || b.destroyed || !b.gameObject.activeInHierarchy)
                return;
            Message(b, b.enabled ? "OnEnable" : "OnDisable");
        }

        // Physics messages also reach disabled behaviours (as in Unity), not inactive objects.
        internal static void SendPhysicsMessage(GameObject go, string name, object arg)
        {
            if (go.destroyed || !go.activeInHierarchy)
                return;
            foreach (MonoBehaviour b in Behaviours(go))
            {
                if (!b.destroyed)
                    Messages.Send(b, name, arg, true);
            }
        }

        // ---- the frame ----

        static bool Runs(MonoBehaviour b)
        {
            return !b.destroyed && b.started && b.enabled && b.gameObject.activeInHierarchy;
        }

        static List<MonoBehaviour> RunningBehaviours()
        {
            var list = new List<MonoBehaviour>();
            foreach (GameObject go in SceneObjects())
            {
                if (!go.activeInHierarchy)
                    continue;
                foreach (MonoBehaviour b in Behaviours(go))
                {
                    if (Runs(b))
                        list.Add(b);
                }
            }
            return list;
        }

        static void DeliverAndroidMessages()
        {
            List<string[]> messages;
            lock (androidMessages)
            {
                messages = new List<string[]>(androidMessages);
                androidMessages.Clear();
            }
            foreach (string[] m in messages)
            {
                GameObject go = GameObject.Find(m[0]);
                if (go == null)
                    Debug.LogWarning("UnitySendMessage: object " + m[0] + " not found");
                else
                    go.SendMessage(m[1], m[2]);
            }
        }

        // Start, once, for each awake behaviour that is enabled and active; what becomes active later waits for the next frame.
        static void RunStarts()
        {
            foreach (MonoBehaviour b in pendingStart.ToArray())
            {
                if (b.destroyed || b.started || !b.enabled || !b.gameObject.activeInHierarchy)
                    continue;
                b.started = true;
                Message(b, "Start");
            }
            pendingStart.RemoveAll(b => b.destroyed || b.started);
        }

        static void CallOnRunning(string message)
        {
            foreach (MonoBehaviour b in RunningBehaviours())
            {
                if (Runs(b))
                    Message(b, message);
            }
        }

        static void RunOnGUI()
        {
            // Unlike Unity, no Layout event precedes each event and no mouse events are sent.
            var gui = RunningBehaviours().FindAll(b => Messages.FindMethod(b.GetType(), "OnGUI", 0) != null);
            if (gui.Count == 0)
                return;
            // one OnGUI call per event: each key change of this frame, then the repaint
            var events = new List<Event>();
            foreach (var change in Input.changesThisFrame)
                events.Add(new Event { type = change.Value ? EventType.KeyDown : EventType.KeyUp, keyCode = change.Key });
            events.Add(new Event { type = EventType.Repaint, keyCode = KeyCode.None });
            foreach (Event e in events)
            {
                Event.current = e;
                foreach (MonoBehaviour b in gui)
                {
                    if (Runs(b))
                        Message(b, "OnGUI");
                }
            }
            Event.current = null;
        }

        // ---- coroutines ----

        internal static Coroutine StartCoroutine(MonoBehaviour owner, System.Collections.IEnumerator routine, string methodName)
        {
            var co = new Coroutine();
            co.owner = owner;
            co.methodName = methodName;
            co.stack.Push(routine);
            coroutines.Add(co);
            co.Advance();
            return co;
        }

        internal static void StopCoroutines(MonoBehaviour owner, string methodName)
        {
            foreach (Coroutine co in coroutines)
            {
                if (co.owner == owner && (methodName == null || co.methodName == methodName))
                    co.done = true;
            }
        }

        static void RunCoroutines()
        {
            foreach (Coroutine co in coroutines.ToArray())
            {
                if (co.done)
                    continue;
                if (co.owner.destroyed || !co.owner.gameObject.activeInHierarchy)
                    co.done = true;
                else if (co.Ready)
                    co.Advance();
            }
            coroutines.RemoveAll(co => co.done);
        }

        // ---- Invoke ----

        class InvokeEntry
        {
            public MonoBehaviour owner;
            public string methodName;
            public double due;
            public float repeatRate; // < 0: once
            public bool cancelled;
        }

        internal static void AddInvoke(MonoBehaviour owner, string methodName, float time, float repeatRate)
        {
            invokes.Add(new InvokeEntry { owner = owner, methodName = methodName, due = Time.timeD + time, repeatRate = repeatRate });
        }

        internal static void CancelInvokes(MonoBehaviour owner, string methodName)
        {
            foreach (InvokeEntry e in invokes)
            {
                if (e.owner == owner && (methodName == null || e.methodName == methodName))
                    e.cancelled = true;
            }
            invokes.RemoveAll(e => e.cancelled);
        }

        internal static bool IsInvoking(MonoBehaviour owner, string methodName)
        {
            return invokes.Exists(e => !e.cancelled && e.owner == owner && (methodName == null || e.methodName == methodName));
        }

        static void RunInvokes()
        {
            foreach (InvokeEntry e in invokes.ToArray())
            {
                if (e.cancelled)
                    continue;
                if (e.owner.destroyed)
                {
                    e.cancelled = true;
                    continue;
                }
                if (Time.timeD + TimeEpsilon < e.due)
                    continue;
                if (e.repeatRate < 0)
                    e.cancelled = true;
                else
                    e.due += e.repeatRate;
                var m = Messages.FindMethod(e.owner.GetType(), e.methodName, 0);
                if (m == null)
                    Debug.LogError("Trying to Invoke method: " + e.owner.GetType().Name + "." + e.methodName + " couldn't be called.");
                else
                    Messages.Call(e.owner, m, null);
            }
            invokes.RemoveAll(e => e.cancelled);
        }

        // ---- Destroy ----

        internal static void ScheduleDestroy(Object obj)
        {
            pendingDestroy.Add(obj);
        }

        // End of frame: destroys what Destroy asked for (and what those destructions ask for in turn).
        static void RunDestroys()
        {
            while (pendingDestroy.Count > 0)
            {
                var due = new List<Object>(pendingDestroy);
                pendingDestroy.Clear();
                foreach (Object obj in due)
                {
                    if (!obj.destroyed)
                        DestroyNow(obj);
                }
            }
        }

        internal static void DestroyNow(Object obj)
        {
            if (obj is GameObject)
                DestroyGameObject((GameObject)obj);
            else if (obj is Transform)
                Debug.LogError("Can't destroy Transform component of '" + obj.name + "'. If you want to destroy the game object, please call 'Destroy' on the game object instead.");
            else if (obj is Component)
                DestroyComponent((Component)obj);
            else
                obj.destroyed = true;
        }

        static void DestroyGameObject(GameObject root)
        {
            if (root.destroying || root.destroyed)
                return;
            List<GameObject> tree = Subtree(root);
            foreach (GameObject go in tree)
                go.destroying = true;
            foreach (GameObject go in tree)
            {
                if (!go.activeInHierarchy)
                    continue;
                foreach (MonoBehaviour b in Behaviours(go))
                {
                    if (b.awoken && b.enabled)
                        Message(b, "OnDisable");
                }
            }
            foreach (GameObject go in tree)
            {
                foreach (MonoBehaviour b in Behaviours(go))
                {
                    if (b.awoken)
                        Message(b, "OnDestroy");
                }
            }
            root.transform.AttachTo(null);
            foreach (GameObject go in tree)
            {
                foreach (Component c in go.components)
                    c.destroyed = true;
                go.destroyed = true;
                objects.Remove(go);
            }
        }

        static void DestroyComponent(Component c)
        {
            if (c.destroying || c.destroyed)
                return;
            c.destroying = true;
            MonoBehaviour b = c as MonoBehaviour;
            if (b != null && b.awoken)
            {
                if (b.enabled && b.gameObject.activeInHierarchy)
                    Message(b, "OnDisable");
                Message(b, "OnDestroy");
            }
            c.gameObject.components.Remove(c);
            c.destroyed = true;
        }
    }
}
