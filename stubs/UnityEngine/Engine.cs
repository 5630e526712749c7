// Stand-in for Unity's player loop (UnityEngine): the host steps frames with Engine.Step; the engine calls the
// life cycle methods by reflection, runs coroutines, delivers messages and Android answers, destroys objects at
// the end of the frame and loads scenes. Also the yield instructions (WaitForSeconds, WaitForEndOfFrame, Coroutine).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public static class Engine
    {
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<Behaviour> behaviours = new List<Behaviour>();
        internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
        internal static readonly List<string[]> androidAnswers = new List<string[]>();
        internal static string pendingScene;
        internal static double time;
        static readonly List<Object> destroyQueue = new List<Object>();
        static readonly List<Exception> exceptions = new List<Exception>();
        static readonly Dictionary<Type, Dictionary<string, MethodInfo[]>> methodCache =
            new Dictionary<Type, Dictionary<string, MethodInfo[]>>();
        static bool quitRequested;

        const BindingFlags Declared = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic
            | BindingFlags.DeclaredOnly;

        public static bool QuitRequested
        {
            get { return quitRequested; }
        }

        // Stand-in only: exceptions thrown by scripts that the engine caught and logged (as Unity does) since Reset.
        public static IReadOnlyList<Exception> Exceptions
        {
            get { return exceptions; }
        }

        public static void Reset(string persistentDataPath)
        {
            foreach (GameObject go in objects)
            {
                go.destroyed = true;
                foreach (Component c in go.components)
                {
                    c.destroyed = true;
                }
            }
            objects.Clear();
            behaviours.Clear();
            coroutines.Clear();
            destroyQueue.Clear();
            androidAnswers.Clear();
            exceptions.Clear();
            pendingScene = null;
            quitRequested = false;
            time = 0;
            Time.deltaTime = 0;
            Time.frameCount = 0;
            SceneManager.Clear();
            Resources.Clear();
            Input.Clear();
            Screen.SetResolution(640, 1136, true);
            Application.persistentDataPath = persistentDataPath;
            Application.targetFrameRate = -1;
            PlayerPrefs.Load();
            UnityPlayerActivity.Paid = false;
            Random.Reset();
        }

        public static void Step(float deltaTime)
        {
            Time.deltaTime = deltaTime;
            time += deltaTime;
            Time.frameCount++;

            DeliverAndroidAnswers();
            RunStarts();
            // Only Start, Update and OnGUI run each frame, OnGUI once; Unity also calls
            // FixedUpdate and LateUpdate, and may call OnGUI several times in one frame.
            foreach (Behaviour b in behaviours.ToArray())
            {
                if (Runs(b))
                {
                    Call(b, "Update");
                }
            }
            RunCoroutines(false);
            foreach (Behaviour b in behaviours.ToArray())
            {
                if (Runs(b))
                {
                    Call(b, "OnGUI");
                }
            }
            RunCoroutines(true);
            ProcessDestroyQueue();
            LoadPendingScene();
            Input.Clear();
            behaviours.RemoveAll(b => b.destroyed);
            objects.RemoveAll(g => g.destroyed);
            coroutines.RemoveAll(c => c.done);
        }

        static bool Runs(Behaviour b)
        {
            return !b.destroyed && b.started && b.enabled && b.gameObject.activeInHierarchy;
        }

        static void RunStarts()
        {
            for (int pass = 0; pass < 100; pass++)
            {
                List<Behaviour> pending = behaviours.FindAll(b => !b.started && !b.destroyed && b.enabled
                    && b.awoken && b.gameObject.activeInHierarchy);
                if (pending.Count == 0)
                {
                    return;
                }
                foreach (Behaviour b in pending)
                {
                    if (!b.started && !b.destroyed && b.enabled && b.gameObject.activeInHierarchy)
                    {
                        b.started = true;
                        Call(b, "Start");
                    }
                }
            }
        }

        internal static void Register(GameObject go)
        {
            objects.Add(go);
            foreach (Component c in go.components)
            {
                if (c is Behaviour b)
                {
                    behaviours.Add(b);
                }
            }
        }

        // ---- life cycle ----

        // Brings every behaviour of the subtree up to date with its active and enabled state.
        internal static void Refresh(GameObject root)
        {
            List<GameObject> list = new List<GameObject>();
            Collect(root, list);
            foreach (GameObject go in list)
            {
                foreach (Component c in go.components.ToArray())
                {
                    if (c is Behaviour b)
                    {
                        UpdateState(b);
                    }
                }
            }
        }

        static void Collect(GameObject go, List<GameObject> list)
        {
            list.Add(go);
            foreach (Transform child in go.transform.children)
            {
                Collect(child.gameObject, list);
            }
        }

        // Awake once when first active in the hierarchy, then OnDisable when it stops running;
        // coroutines stop when the object is no longer active.
        internal static void UpdateState(Behaviour b)
        {
            if (b.destroyed || b.gameObject == null || b.gameObject.destroyed)
            {
                return;
            }
            GameObject go = b.gameObject;
            if (!b.awoken && go.activeInHierarchy)
            {
                b.awoken = true;
                Call(b, "Awake");
                if (b.destroyed)
                {
                    return;
                }
            }
            bool active = go.activeInHierarchy;
            bool want = active && b.enabled;
            if (!want && b.enabledState)
            {
                Call(b, "OnDisable");
            }
            b.enabledState = want;
            if (!active)
            {
                StopCoroutines(b);
            }
        }

        /// <summary>
        /// A message method declared as IEnumerator, such as IEnumerator Start, is invoked but its
        /// enumerator is dropped, so its body never runs; Unity starts such a Start as a coroutine.
        /// </summary>
        internal static void Call(Behaviour b, string method)
        {
            foreach (MethodInfo m in Methods(b.GetType(), method))
            {
                if (m.GetParameters().Length == 0)
                {
                    Invoke(b, m, null);
                    return;
                }
            }
        }

        internal static void Report(Exception e)
        {
            exceptions.Add(e);
            Debug.LogException(e);
        }

        static void Invoke(object target, MethodInfo m, object[] args)
        {
            try
            {
                m.Invoke(target, args);
            }
            catch (TargetInvocationException e)
            {
                Report(e.InnerException);
            }
        }

        // Instance methods of that name with at most one parameter, most derived type first, any visibility.
        static MethodInfo[] Methods(Type type, string name)
        {
            Dictionary<string, MethodInfo[]> byName;
            if (!methodCache.TryGetValue(type, out byName))
            {
                byName = new Dictionary<string, MethodInfo[]>();
                methodCache[type] = byName;
            }
            MethodInfo[] found;
            if (byName.TryGetValue(name, out found))
            {
                return found;
            }
            List<MethodInfo> list = new List<MethodInfo>();
            for (Type t = type; t != null && t != typeof(object); t = t.BaseType)
            {
                foreach (MethodInfo m in t.GetMethods(Declared))
                {
                    if (m.Name == name && !m.IsGenericMethodDefinition && m.GetParameters().Length <= 1)
                    {
                        list.Add(m);
                    }
                }
            }
            found = list.ToArray();
            byName[name] = found;
            return found;
        }

        // SendMessage to one object: every component having the method, with the argument when it takes one.
        internal static bool Send(GameObject go, string method, object arg)
        {
            bool received = false;
            foreach (Component c in go.components.ToArray())
            {
                if (c.destroyed)
                {
                    continue;
                }
                MethodInfo[] candidates = Methods(c.GetType(), method);
                MethodInfo chosen = null;
                if (arg != null)
                {
                    chosen = Array.Find(candidates, m => m.GetParameters().Length == 1
                        && m.GetParameters()[0].ParameterType.IsInstanceOfType(arg));
                }
                if (chosen == null)
                {
                    chosen = Array.Find(candidates, m => m.GetParameters().Length == 0);
                }
                if (chosen == null && arg == null)
                {
                    chosen = Array.Find(candidates, m => m.GetParameters().Length == 1);
                }
                if (chosen == null)
                {
                    continue;
                }
                received = true;
                object[] args = null;
                ParameterInfo[] ps = chosen.GetParameters();
                if (ps.Length == 1)
                {
                    Type pt = ps[0].ParameterType;
                    args = new object[] { arg ?? (pt.IsValueType ? Activator.CreateInstance(pt) : null) };
                }
                Invoke(c, chosen, args);
            }
            return received;
        }

        internal static void CallOnApplicationQuit()
        {
            foreach (Behaviour b in behaviours.ToArray())
            {
                if (!b.destroyed && b.gameObject.activeInHierarchy)
                {
                    Call(b, "OnApplicationQuit");
                }
            }
            quitRequested = true;
        }

        // ---- coroutines ----

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            if (routine == null)
            {
                return null;
            }
            if (owner.destroyed || !owner.gameObject.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the game object '" + owner.name
                    + "' is inactive!");
                return null;
            }
            Coroutine co = new Coroutine();
            co.owner = owner;
            co.routine = routine;
            coroutines.Add(co);
            Advance(co);
            return co;
        }

        internal static void StopCoroutines(Behaviour owner)
        {
            foreach (Coroutine co in coroutines)
            {
                if (ReferenceEquals(co.owner, owner))
                {
                    co.done = true;
                }
            }
        }

        static void Advance(Coroutine co)
        {
            bool more;
            try
            {
                more = co.routine.MoveNext();
            }
            catch (Exception e)
            {
                co.done = true;
                Report(e);
                return;
            }
            if (co.done)
            {
                return;
            }
            if (!more)
            {
                co.done = true;
                return;
            }
            object current = co.routine.Current;
            co.yieldFrame = Time.frameCount;
            if (current is WaitForSeconds wait)
            {
                co.wait = Coroutine.Seconds;
                co.until = time + wait.seconds;
            }
            else if (current is WaitForEndOfFrame)
            {
                co.wait = Coroutine.EndOfFrame;
            }
            else
            {
                // Anything else yielded, a started Coroutine included, waits one frame here,
                // whereas Unity waits for a yielded Coroutine to finish.
                co.wait = Coroutine.NextFrame;
            }
        }

        static void RunCoroutines(bool endOfFrame)
        {
            foreach (Coroutine co in coroutines.ToArray())
            {
                if (co.done)
                {
                    continue;
                }
                if (co.owner.destroyed || !co.owner.gameObject.activeInHierarchy)
                {
                    co.done = true;
                    continue;
                }
                bool later = Time.frameCount > co.yieldFrame;
                bool ready;
                if (endOfFrame)
                {
                    ready = co.wait == Coroutine.EndOfFrame;
                }
                else if (co.wait == Coroutine.Seconds)
                {
                    ready = later && time >= co.until - 1e-6;
                }
                else
                {
                    ready = later && co.wait == Coroutine.NextFrame;
                }
                if (ready)
                {
                    Advance(co);
                }
            }
        }

        // ---- destruction and scenes ----

        internal static void QueueDestroy(Object obj)
        {
            if ((object)obj == null || obj.destroyed || destroyQueue.Contains(obj))
            {
                return;
            }
            destroyQueue.Add(obj);
        }

        static void ProcessDestroyQueue()
        {
            for (int pass = 0; pass < 100 && destroyQueue.Count > 0; pass++)
            {
                Object[] batch = destroyQueue.ToArray();
                destroyQueue.Clear();
                foreach (Object obj in batch)
                {
                    DestroyNow(obj);
                }
            }
        }

        static void DestroyNow(Object obj)
        {
            if (obj.destroyed)
            {
                return;
            }
            if (obj is GameObject go)
            {
                DestroyGameObject(go);
            }
            else if (obj is Transform)
            {
                Debug.LogError("Can't destroy Transform component of '" + obj.name + "'.");
            }
            else if (obj is Component c)
            {
                if (c is Behaviour b)
                {
                    Dying(b);
                }
                c.gameObject.components.Remove(c);
                c.destroyed = true;
            }
            else
            {
                obj.destroyed = true;
            }
        }

        static void DestroyGameObject(GameObject root)
        {
            List<GameObject> list = new List<GameObject>();
            Collect(root, list);
            foreach (GameObject go in list)
            {
                foreach (Component c in go.components.ToArray())
                {
                    if (c is Behaviour b && !b.destroyed)
                    {
                        Dying(b);
                    }
                }
            }
            root.transform.AttachRaw(null);
            foreach (GameObject go in list)
            {
                foreach (Component c in go.components)
                {
                    c.destroyed = true;
                }
                go.destroyed = true;
            }
        }

        static void Dying(Behaviour b)
        {
            if (b.enabledState)
            {
                b.enabledState = false;
                Call(b, "OnDisable");
            }
            if (b.awoken)
            {
                Call(b, "OnDestroy");
            }
            StopCoroutines(b);
        }

        static void LoadPendingScene()
        {
            if (pendingScene == null)
            {
                return;
            }
            string sceneName = pendingScene;
            pendingScene = null;
            foreach (GameObject go in objects.ToArray())
            {
                if (!go.destroyed && go.transform.parentT == null && !go.assetRoot)
                {
                    DestroyGameObject(go);
                }
            }
            destroyQueue.Clear();
            SceneManager.Build(sceneName);
        }

        // ---- Android answers ----

        static void DeliverAndroidAnswers()
        {
            if (androidAnswers.Count == 0)
            {
                return;
            }
            string[][] batch = androidAnswers.ToArray();
            androidAnswers.Clear();
            foreach (string[] answer in batch)
            {
                // Each answer goes to every active object, while UnitySendMessage from Java names
                // one target object.
                foreach (GameObject go in objects.ToArray())
                {
                    if (!go.destroyed && go.activeInHierarchy)
                    {
                        Send(go, answer[0], answer[1]);
                    }
                }
            }
        }
    }

    public class YieldInstruction
    {
    }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }

    public sealed class WaitForEndOfFrame : YieldInstruction
    {
    }

    public sealed class Coroutine : YieldInstruction
    {
        internal const int NextFrame = 0;
        internal const int Seconds = 1;
        internal const int EndOfFrame = 2;

        internal MonoBehaviour owner;
        internal IEnumerator routine;
        internal bool done;
        internal int wait;
        internal int yieldFrame;
        internal double until;

        internal Coroutine()
        {
        }
    }
}
