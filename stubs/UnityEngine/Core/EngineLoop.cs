// Stand-in for the Unity engine (not a Unity name): the one frame loop that drives lifecycle messages, coroutines and Destroy.
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public static class EngineLoop
    {
        sealed class InvokeEntry
        {
            public MonoBehaviour owner;
            public string name;
            public MethodInfo method;
            public float time;
            public float repeatRate;
            public bool done;
        }

        static readonly List<GameObject> gameObjects = new List<GameObject>();
        static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
        static readonly HashSet<MonoBehaviour> registered = new HashSet<MonoBehaviour>();
        static readonly List<ScriptableObject> scriptableObjects = new List<ScriptableObject>();
        static readonly List<KeyValuePair<Object, float>> pendingDestroy = new List<KeyValuePair<Object, float>>();
        static readonly List<InvokeEntry> invokes = new List<InvokeEntry>();

        static readonly EngineSynchronizationContext MainThreadContext = new EngineSynchronizationContext();

        // The thread that first touches the engine is its main thread, as in Unity.
        static EngineLoop()
        {
            UseThisThread();
        }

        // Stand-in only: makes the calling thread the engine's main thread (a host that drives the
        // engine from several threads calls it before each use), so awaits come back to the frame loop.
        public static void UseThisThread()
        {
            if (System.Threading.SynchronizationContext.Current != MainThreadContext)
            {
                System.Threading.SynchronizationContext.SetSynchronizationContext(MainThreadContext);
            }
        }

        // Set by Application.Quit; the host program stops calling Frame when it is true.
        public static bool QuitRequested { get; internal set; }

        public static int ExitCode { get; internal set; }

        // Runs one frame: Time advances, the input system's update, Start, FixedUpdate steps, Update, Invoke timers, coroutines, LateUpdate, end-of-frame coroutines, Destroy.
        public static void Frame(float deltaTime = 1f / 60f)
        {
            UseThisThread();
            Time.BeginFrame(deltaTime);
            InputSystem.InputSystem.RaiseAfterUpdate();
            SceneManager.ProcessFrame();
            RunStarts();
            while (Time.BeginFixedStep())
            {
                foreach (MonoBehaviour mb in Snapshot())
                {
                    if (mb.live && mb.started && !mb.destroyed)
                    {
                        MessageCache.Call(mb, mb.Messages.FixedUpdate);
                    }
                }
                CoroutineScheduler.Resume(CoroutineWait.FixedUpdate);
                Time.EndFixedStep();
            }
            RunStarts();
            foreach (MonoBehaviour mb in Snapshot())
            {
                if (mb.live && mb.started && !mb.destroyed)
                {
                    MessageCache.Call(mb, mb.Messages.Update);
                }
            }
            MainThreadContext.RunPosted();
            RunInvokes();
            CoroutineScheduler.Resume(CoroutineWait.NextFrame);
            RunStarts();
            foreach (MonoBehaviour mb in Snapshot())
            {
                if (mb.live && mb.started && !mb.destroyed)
                {
                    MessageCache.Call(mb, mb.Messages.LateUpdate);
                }
            }
            CoroutineScheduler.Resume(CoroutineWait.EndOfFrame);
            // Objects given to Destroy during the frame are removed only here, after end-of-frame
            // coroutines; Unity destroys them before rendering, so in Unity such coroutines
            // already find them gone.
            ProcessDestroys();
            gameObjects.RemoveAll(g => g.destroyed);
            behaviours.RemoveAll(b =>
            {
                if (b.destroyed)
                {
                    registered.Remove(b);
                    return true;
                }
                return false;
            });
            scriptableObjects.RemoveAll(s => s.destroyed);
        }

        static MonoBehaviour[] Snapshot() => behaviours.ToArray();

        static void RunStarts()
        {
            for (int pass = 0; pass < 100; pass++)
            {
                bool any = false;
                foreach (MonoBehaviour mb in Snapshot())
                {
                    if (mb.live && !mb.started && !mb.destroyed)
                    {
                        any = true;
                        mb.started = true;
                        if (MessageCache.Call(mb, mb.Messages.Start) is System.Collections.IEnumerator routine && !mb.destroyed)
                        {
                            mb.StartCoroutine(routine);
                        }
                    }
                }
                if (!any)
                {
                    return;
                }
            }
        }

        internal static void RegisterGameObject(GameObject go)
        {
            gameObjects.Add(go);
        }

        internal static void RegisterScriptableObject(ScriptableObject so)
        {
            scriptableObjects.Add(so);
        }

        internal static IEnumerable<GameObject> LiveGameObjects()
        {
            foreach (GameObject go in gameObjects.ToArray())
            {
                if (!go.destroyed)
                {
                    yield return go;
                }
            }
        }

        internal static IEnumerable<Object> FindObjects(Type type, bool includeInactive)
        {
            if (typeof(ScriptableObject).IsAssignableFrom(type) || type == typeof(Object))
            {
                foreach (ScriptableObject so in scriptableObjects.ToArray())
                {
                    if (!so.destroyed && type.IsInstanceOfType(so))
                    {
                        yield return so;
                    }
                }
            }
            foreach (GameObject go in LiveGameObjects())
            {
                if (!includeInactive && !go.activeInHierarchy)
                {
                    continue;
                }
                if (type.IsInstanceOfType(go))
                {
                    yield return go;
                }
                foreach (Component c in go.components.ToArray())
                {
                    if (!c.destroyed && type.IsInstanceOfType(c))
                    {
                        yield return c;
                    }
                }
            }
        }

        // Brings every behaviour of the hierarchy in line with its active/enabled state (Awake, OnEnable, OnDisable).
        internal static void RefreshHierarchy(GameObject go)
        {
            if (go.destroyed)
            {
                return;
            }
            foreach (Component c in go.components.ToArray())
            {
                RefreshComponent(c);
            }
            foreach (Transform child in go.transformComponent.children.ToArray())
            {
                RefreshHierarchy(child.gameObject);
            }
        }

        internal static void RefreshComponent(Component c)
        {
            MonoBehaviour mb = c as MonoBehaviour;
            if ((object)mb == null || mb.destroyed)
            {
                return;
            }
            if (registered.Add(mb))
            {
                behaviours.Add(mb);
            }
            GameObject go = mb.owner;
            if (go.activeInHierarchy && !mb.awoken)
            {
                mb.awoken = true;
                MessageCache.Call(mb, mb.Messages.Awake);
            }
            if (mb.destroyed)
            {
                return;
            }
            bool shouldLive = mb.awoken && mb.enabled && go.activeInHierarchy;
            if (shouldLive && !mb.live)
            {
                mb.live = true;
                MessageCache.Call(mb, mb.Messages.OnEnable);
            }
            else if (!shouldLive && mb.live)
            {
                mb.live = false;
                MessageCache.Call(mb, mb.Messages.OnDisable);
            }
            if (!go.activeInHierarchy)
            {
                CoroutineScheduler.Stop(mb, co => true);
            }
        }

        internal static void ScheduleDestroy(Object obj, float delay)
        {
            pendingDestroy.Add(new KeyValuePair<Object, float>(obj, Time.time + Math.Max(0f, delay)));
        }

        static void ProcessDestroys()
        {
            for (int pass = 0; pass < 100 && pendingDestroy.Count > 0; pass++)
            {
                List<KeyValuePair<Object, float>> due = pendingDestroy.FindAll(p => p.Value <= Time.time);
                if (due.Count == 0)
                {
                    return;
                }
                pendingDestroy.RemoveAll(p => p.Value <= Time.time);
                foreach (KeyValuePair<Object, float> p in due)
                {
                    if (!p.Key.destroyed)
                    {
                        p.Key.DestroyNow();
                    }
                }
            }
        }

        internal static void DestroyGameObject(GameObject go)
        {
            if (go.destroyed)
            {
                return;
            }
            List<GameObject> all = new List<GameObject>();
            CollectSubtree(go, all);
            foreach (GameObject g in all)
            {
                foreach (Component c in g.components.ToArray())
                {
                    if (c is MonoBehaviour mb && mb.live)
                    {
                        mb.live = false;
                        MessageCache.Call(mb, mb.Messages.OnDisable);
                    }
                }
            }
            foreach (GameObject g in all)
            {
                foreach (Component c in g.components.ToArray())
                {
                    if (c is MonoBehaviour mb && mb.awoken && !mb.destroyed)
                    {
                        MessageCache.Call(mb, mb.Messages.OnDestroy);
                    }
                }
            }
            foreach (GameObject g in all)
            {
                foreach (Component c in g.components)
                {
                    Retire(c);
                }
                g.destroyed = true;
            }
            Transform parent = go.transformComponent.parent;
            if ((object)parent != null)
            {
                parent.children.Remove(go.transformComponent);
            }
            else
            {
                go.sceneData.roots.Remove(go);
            }
        }

        static void CollectSubtree(GameObject go, List<GameObject> all)
        {
            all.Add(go);
            foreach (Transform child in go.transformComponent.children)
            {
                CollectSubtree(child.gameObject, all);
            }
        }

        static void Retire(Component c)
        {
            c.destroyed = true;
            if (c is MonoBehaviour mb)
            {
                mb.live = false;
                CoroutineScheduler.Stop(mb, co => true);
                CancelInvokes(mb, null);
            }
        }

        internal static void DestroyComponent(Component c)
        {
            if (c.destroyed)
            {
                return;
            }
            if (c is Transform)
            {
                Debug.LogError("Destroying the transform component is not permitted. Destroy the GameObject instead.");
                return;
            }
            if (c is MonoBehaviour mb)
            {
                if (mb.live)
                {
                    mb.live = false;
                    MessageCache.Call(mb, mb.Messages.OnDisable);
                }
                if (mb.awoken)
                {
                    MessageCache.Call(mb, mb.Messages.OnDestroy);
                }
            }
            Retire(c);
            c.owner?.components.Remove(c);
        }

        internal static void AddInvoke(MonoBehaviour owner, string name, MethodInfo method, float delay, float repeatRate)
        {
            invokes.Add(new InvokeEntry { owner = owner, name = name, method = method, time = Time.time + delay, repeatRate = repeatRate });
        }

        internal static void CancelInvokes(MonoBehaviour owner, string name)
        {
            foreach (InvokeEntry e in invokes)
            {
                if (e.owner == (object)owner && (name == null || e.name == name))
                {
                    e.done = true;
                }
            }
        }

        internal static bool IsInvoking(MonoBehaviour owner, string name)
        {
            return invokes.Exists(e => !e.done && e.owner == (object)owner && (name == null || e.name == name));
        }

        static void RunInvokes()
        {
            foreach (InvokeEntry e in invokes.ToArray())
            {
                if (e.done || e.owner.destroyed || Time.time < e.time)
                {
                    continue;
                }
                if (e.repeatRate > 0f)
                {
                    e.time += e.repeatRate;
                }
                else
                {
                    e.done = true;
                }
                MessageCache.Call(e.owner, e.method);
            }
            invokes.RemoveAll(e => e.done || e.owner.destroyed);
        }

        // Application.Quit: OnApplicationQuit on every live behaviour.
        internal static void SendApplicationQuit()
        {
            foreach (MonoBehaviour mb in Snapshot())
            {
                if (!mb.destroyed && mb.awoken)
                {
                    MessageCache.Call(mb, mb.Messages.OnApplicationQuit);
                }
            }
        }
    }
}
