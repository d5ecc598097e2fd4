// Stand-in for part of the Unity engine: the player loop, driven by the host. EngineHost is the host-facing API of this stand-in (not a Unity type).
//
// Host-facing API (UnityEngine.EngineHost):
//   EngineHost.RunFrame(float deltaTime)  runs one frame: advances Time by deltaTime (scaled by Time.timeScale for
//                                         Time.time/deltaTime), completes finished AsyncOperations, runs Start,
//                                         FixedUpdate, Update, due Invoke calls, coroutines, LateUpdate, then the
//                                         pending Destroy calls. No real time passes unless the host waits.
//   EngineHost.ResourcesPath              the folder Resources.Load reads (the player's Resources folder)
//   EngineHost.PersistentDataPath         Application.persistentDataPath (PlayerPrefs.json lives there)
//   EngineHost.PicturesPath               the phone's pictures folder: its activity (Android.cs) picks photos from it, saves images into it
//   EngineHost.DataPath, Platform, Version, Identifier: what Application reports
//   EngineHost.QuitRequested              set by Application.Quit; the next frame end (or RunFrame) shuts down
//   EngineHost.Shutdown()                 OnApplicationQuit, Application.quitting, then destroys every object; HasQuit
//   EngineHost.HasQuit                    true once shut down: the host's loop ends
//   EngineHost.OpenedUrls                 the URLs given to Application.OpenURL
//   EngineHost.LogToConsole               Debug.Log* write to the console (default true)
//   EngineHost.CreatePlaceholderObjects   null serialized UnityEngine.Object fields get blank placeholders (default true)
//   EngineHost.SetApplicationFocus(bool)  Application.isFocused, and OnApplicationFocus(bool) to the live behaviours
//   EngineHost.SetApplicationPause(bool)  OnApplicationPause(bool) to the live behaviours
//   Input (PressKey, SetMousePosition, SetTouches...) and Screen.SetResolution hold the input and screen size.
// The methods that RuntimeInitializeOnLoadMethodAttribute marks are run by the host, not here.
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;

namespace UnityEngine
{
    public static class EngineHost
    {
        private static readonly List<GameObject> s_GameObjects = new List<GameObject>();
        private static readonly List<MonoBehaviour> s_Behaviours = new List<MonoBehaviour>();
        private static readonly List<MonoBehaviour> s_PendingStart = new List<MonoBehaviour>();
        private static readonly List<Coroutine> s_Coroutines = new List<Coroutine>();
        private static readonly List<InvokeCall> s_Invokes = new List<InvokeCall>();
        private static readonly List<AsyncOperation> s_AsyncOperations = new List<AsyncOperation>();
        private static readonly List<(Object obj, float time)> s_PendingDestroys = new List<(Object, float)>();
        private static readonly List<string> s_OpenedUrls = new List<string>();
        private static float s_FixedTimeAccumulator;
        private static string s_PersistentDataPath;

        // ---- settings the host gives ----

        public static string ResourcesPath { get; set; } = Path.Combine(AppContext.BaseDirectory, "Resources");

        public static string PersistentDataPath
        {
            get => s_PersistentDataPath ?? Path.Combine(AppContext.BaseDirectory, "PersistentData");
            set => s_PersistentDataPath = value;
        }

        public static string PicturesPath { get; set; } = Path.Combine(AppContext.BaseDirectory, "Pictures");
        public static string DataPath { get; set; } = AppContext.BaseDirectory.TrimEnd('/', '\\');
        public static RuntimePlatform Platform { get; set; } = RuntimePlatform.WindowsPlayer;
        public static string Version { get; set; } = "1.0.0";
        public static string Identifier { get; set; } = "com.company.game";
        public static bool LogToConsole { get; set; } = true;
        public static bool CreatePlaceholderObjects { get; set; } = true;

        // ---- state the host reads ----

        public static bool QuitRequested { get; internal set; }
        public static bool HasQuit { get; private set; }
        public static bool IsInFrame { get; private set; }

        private static int s_MainThreadId = -1;

        /// <summary>The main thread is the one that runs RunFrame (any thread counts until the first frame).</summary>
        internal static bool IsMainThread => s_MainThreadId < 0 || s_MainThreadId == Environment.CurrentManagedThreadId;
        public static IReadOnlyList<string> OpenedUrls => s_OpenedUrls;

        internal static void RecordOpenUrl(string url) => s_OpenedUrls.Add(url);

        // ---- the frame ----

        public static void RunFrame(float deltaTime)
        {
            if (HasQuit)
            {
                return;
            }
            if (QuitRequested)
            {
                Shutdown();
                return;
            }
            if (deltaTime < 0f)
            {
                deltaTime = 0f;
            }
            s_MainThreadId = Environment.CurrentManagedThreadId;
            IsInFrame = true;
            try
            {
                Time.Advance(deltaTime);
                Application.DeliverOtherThreadLogs();
                PollAsyncOperations();
                RunStarts();
                RunFixedUpdates(deltaTime);
                RunMessage(m => m.Update);
                RunInvokes();
                RunCoroutines();
                RunMessage(m => m.LateUpdate);
                RunDestroys();
            }
            finally
            {
                IsInFrame = false;
            }
            if (QuitRequested)
            {
                Shutdown();
            }
        }

        /// <summary>Sets Application.isFocused and sends OnApplicationFocus(focused) to the awake behaviours of active objects, as the player does.</summary>
        public static void SetApplicationFocus(bool focused)
        {
            Application.isFocused = focused;
            SendToLive("OnApplicationFocus", focused);
        }

        /// <summary>Sends OnApplicationPause(paused) to the awake behaviours of active objects.</summary>
        public static void SetApplicationPause(bool paused) => SendToLive("OnApplicationPause", paused);

        private static void SendToLive(string message, bool value)
        {
            foreach (var mb in s_Behaviours.ToArray())
            {
                if (!mb.m_Destroyed && mb.m_Awoken && mb.isActiveAndEnabled)
                {
                    Lifecycle.Send(mb, message, value);
                }
            }
        }

        /// <summary>OnApplicationQuit to the live behaviours, Application.quitting, then every object is destroyed.</summary>
        public static void Shutdown()
        {
            if (HasQuit)
            {
                return;
            }
            HasQuit = true;
            QuitRequested = true;
            foreach (var mb in s_Behaviours.ToArray())
            {
                if (!mb.m_Destroyed && mb.m_Awoken)
                {
                    Lifecycle.Send(mb, "OnApplicationQuit");
                }
            }
            Application.RaiseQuitting();
            foreach (var go in s_GameObjects.ToArray())
            {
                if (!go.m_Destroyed && go.transform.parent == null)
                {
                    go.DestroyNow();
                }
            }
            PlayerPrefs.Save();
        }

        private static void RunStarts()
        {
            if (s_PendingStart.Count == 0)
            {
                return;
            }
            foreach (var mb in s_PendingStart.ToArray())
            {
                if (mb.m_Destroyed)
                {
                    s_PendingStart.Remove(mb);
                }
                else if (mb.isActiveAndEnabled && !mb.m_Started)
                {
                    s_PendingStart.Remove(mb);
                    mb.m_Started = true;
                    Lifecycle.Send(mb, "Start");
                }
            }
        }

        private static void RunFixedUpdates(float deltaTime)
        {
            float step = Time.fixedDeltaTime;
            if (step <= 0f)
            {
                return;
            }
            // At most a third of a second of fixed steps per frame, like Unity's maximum delta time.
            s_FixedTimeAccumulator = Math.Min(s_FixedTimeAccumulator + deltaTime * Time.timeScale, Math.Max(step, 1f / 3f));
            while (s_FixedTimeAccumulator >= step)
            {
                s_FixedTimeAccumulator -= step;
                RunMessage(m => m.FixedUpdate);
            }
        }

        private static void RunMessage(Func<Lifecycle.Messages, MethodInfo> select)
        {
            foreach (var mb in s_Behaviours.ToArray())
            {
                var method = select(mb.m_Messages);
                if (method != null && mb.m_Started && !mb.m_Destroyed && mb.isActiveAndEnabled)
                {
                    Lifecycle.Call(mb, method);
                }
            }
        }

        // ---- registries ----

        internal static void RegisterGameObject(GameObject go) => s_GameObjects.Add(go);
        internal static void UnregisterGameObject(GameObject go) => s_GameObjects.Remove(go);

        /// <summary>Live GameObjects of the scene (not prefab templates), in creation order.</summary>
        internal static IEnumerable<GameObject> SceneObjects()
        {
            foreach (var go in s_GameObjects.ToArray())
            {
                if (!go.m_Destroyed && !go.transform.root.gameObject.m_IsAsset)
                {
                    yield return go;
                }
            }
        }

        internal static void RegisterBehaviour(MonoBehaviour mb)
        {
            mb.m_Messages = new Lifecycle.Messages(mb.GetType());
            s_Behaviours.Add(mb);
        }

        internal static void UnregisterBehaviour(MonoBehaviour mb)
        {
            s_Behaviours.Remove(mb);
            s_PendingStart.Remove(mb);
        }

        internal static void AddPendingStart(MonoBehaviour mb) => s_PendingStart.Add(mb);

        // ---- async operations ----

        /// <summary>Polls the operation from the next frame on until it is done.</summary>
        internal static void AddAsyncOperation(AsyncOperation op) => s_AsyncOperations.Add(op);

        private static void PollAsyncOperations()
        {
            foreach (var op in s_AsyncOperations.ToArray())
            {
                bool done;
                try
                {
                    done = op.Poll();
                }
                catch (Exception e)
                {
                    Debug.LogException(e);
                    done = true;
                }
                if (done)
                {
                    s_AsyncOperations.Remove(op);
                    op.Complete();
                }
            }
        }

        // ---- coroutines ----

        internal static void AddCoroutine(Coroutine coroutine) => s_Coroutines.Add(coroutine);

        internal static List<Coroutine> CoroutinesOf(MonoBehaviour owner)
        {
            var list = new List<Coroutine>();
            foreach (var c in s_Coroutines)
            {
                if (ReferenceEquals(c.m_Owner, owner) && !c.m_Done)
                {
                    list.Add(c);
                }
            }
            return list;
        }

        private static void RunCoroutines()
        {
            foreach (var c in s_Coroutines.ToArray())
            {
                if (c.IsReady())
                {
                    c.Step();
                }
            }
            s_Coroutines.RemoveAll(c => c.m_Done);
        }

        // ---- Invoke ----

        internal sealed class InvokeCall
        {
            public readonly MonoBehaviour Owner;
            public readonly string Name;
            public readonly MethodInfo Method;
            public float Due;
            public readonly float Repeat;
            public bool Cancelled;

            public InvokeCall(MonoBehaviour owner, string name, MethodInfo method, float due, float repeat)
            {
                Owner = owner;
                Name = name;
                Method = method;
                Due = due;
                Repeat = repeat;
            }
        }

        internal static void AddInvoke(InvokeCall call) => s_Invokes.Add(call);

        internal static void CancelInvoke(MonoBehaviour owner, string name)
        {
            foreach (var call in s_Invokes)
            {
                if (ReferenceEquals(call.Owner, owner) && (name == null || call.Name == name))
                {
                    call.Cancelled = true;
                }
            }
            s_Invokes.RemoveAll(c => c.Cancelled);
        }

        internal static bool IsInvoking(MonoBehaviour owner, string name)
        {
            foreach (var call in s_Invokes)
            {
                if (!call.Cancelled && ReferenceEquals(call.Owner, owner) && (name == null || call.Name == name))
                {
                    return true;
                }
            }
            return false;
        }

        private static void RunInvokes()
        {
            foreach (var call in s_Invokes.ToArray())
            {
                if (call.Cancelled || call.Due > Time.time)
                {
                    continue;
                }
                if (call.Owner.m_Destroyed)
                {
                    call.Cancelled = true;
                    continue;
                }
                if (call.Repeat > 0f)
                {
                    call.Due += call.Repeat;
                }
                else
                {
                    call.Cancelled = true;
                }
                Lifecycle.Call(call.Owner, call.Method);
            }
            s_Invokes.RemoveAll(c => c.Cancelled);
        }

        // ---- Destroy ----

        internal static void ScheduleDestroy(Object obj, float delay)
        {
            s_PendingDestroys.Add((obj, delay > 0f ? Time.time + delay : float.NegativeInfinity));
        }

        private static void RunDestroys()
        {
            // Destroy calls made by OnDestroy handlers are handled in the same pass.
            for (int pass = 0; pass < 16; pass++)
            {
                var due = s_PendingDestroys.FindAll(p => p.time <= Time.time);
                if (due.Count == 0)
                {
                    return;
                }
                s_PendingDestroys.RemoveAll(p => p.time <= Time.time);
                foreach (var (obj, _) in due)
                {
                    if (!obj.m_Destroyed)
                    {
                        obj.DestroyNow();
                    }
                }
            }
        }
    }
}
