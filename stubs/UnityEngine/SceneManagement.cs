// Stand-in for Unity's UnityEngine.SceneManagement (SceneManager, Scene, LoadSceneMode): scenes are names only, no scene files.
using System;
using System.Collections.Generic;
using UnityEngine.Events;

namespace UnityEngine.SceneManagement
{
    public enum LoadSceneMode
    {
        Single = 0,
        Additive = 1,
    }

    /// <summary>A scene by name; every scene loaded so far gets the next build index (the first scene is 0).</summary>
    public struct Scene : IEquatable<Scene>
    {
        internal readonly int m_Handle;

        internal Scene(int handle)
        {
            m_Handle = handle;
        }

        public int handle => m_Handle;
        public string name => SceneManager.NameOf(m_Handle);
        public string path => IsValid() ? "Assets/Scenes/" + name + ".unity" : string.Empty;
        public bool isLoaded => SceneManager.IsLoaded(m_Handle);

        public bool IsValid() => m_Handle > 0;

        public bool Equals(Scene other) => m_Handle == other.m_Handle;
        public override bool Equals(object obj) => obj is Scene other && Equals(other);
        public override int GetHashCode() => m_Handle;
        public static bool operator ==(Scene lhs, Scene rhs) => lhs.m_Handle == rhs.m_Handle;
        public static bool operator !=(Scene lhs, Scene rhs) => lhs.m_Handle != rhs.m_Handle;
        public override string ToString() => name;
    }

    /// <summary>
    /// LoadSceneAsync(name) gives an AsyncOperation that the frame pump finishes in the next frame: in Single mode the
    /// objects of the current scene are destroyed then (OnDisable/OnDestroy run; objects kept by DontDestroyOnLoad and
    /// their children stay), sceneUnloaded and activeSceneChanged are raised, then sceneLoaded, then the operation's
    /// completed. The new scene holds no objects (no scene files): its start is whoever listens to sceneLoaded.
    /// LoadScene does the same at the start of the next frame, like Unity. The first scene is named "Startup" unless
    /// the host names it with SetFirstSceneName before anything is loaded.
    /// </summary>
    public static class SceneManager
    {
        private static readonly List<string> s_Names = new List<string>();      // by handle - 1
        private static readonly List<string> s_BuildOrder = new List<string>(); // by build index
        private static readonly HashSet<int> s_Loaded = new HashSet<int>();
        private static int s_Active;

        public static event UnityAction<Scene, LoadSceneMode> sceneLoaded;
        public static event UnityAction<Scene> sceneUnloaded;
        public static event UnityAction<Scene, Scene> activeSceneChanged;

        /// <summary>Host-facing (not Unity API): the name of the scene the program starts in.</summary>
        public static void SetFirstSceneName(string name)
        {
            if (s_Names.Count == 0)
            {
                s_Names.Add(name);
                s_BuildOrder.Add(name);
                s_Active = 1;
                s_Loaded.Add(1);
            }
            else if (s_Names.Count == 1 && s_Active == 1)
            {
                s_Names[0] = name;
                s_BuildOrder[0] = name;
            }
        }

        public static Scene GetActiveScene()
        {
            EnsureFirst();
            return new Scene(s_Active);
        }

        public static void LoadScene(string sceneName) => LoadScene(sceneName, LoadSceneMode.Single);

        public static void LoadScene(int sceneBuildIndex) => LoadScene(NameOfBuildIndex(sceneBuildIndex), LoadSceneMode.Single);

        public static void LoadScene(string sceneName, LoadSceneMode mode) => LoadSceneAsync(sceneName, mode);

        public static AsyncOperation LoadSceneAsync(string sceneName) => LoadSceneAsync(sceneName, LoadSceneMode.Single);

        public static AsyncOperation LoadSceneAsync(int sceneBuildIndex) => LoadSceneAsync(NameOfBuildIndex(sceneBuildIndex), LoadSceneMode.Single);

        public static AsyncOperation LoadSceneAsync(int sceneBuildIndex, LoadSceneMode mode) => LoadSceneAsync(NameOfBuildIndex(sceneBuildIndex), mode);

        public static AsyncOperation LoadSceneAsync(string sceneName, LoadSceneMode mode)
        {
            if (string.IsNullOrEmpty(sceneName))
            {
                Debug.LogError("Scene with an empty name cannot be loaded.");
                return null;
            }
            EnsureFirst();
            var op = new SceneLoadOperation(sceneName, mode);
            EngineHost.AddAsyncOperation(op);
            return op;
        }

        internal static string NameOf(int handle) => handle > 0 && handle <= s_Names.Count ? s_Names[handle - 1] : null;

        internal static bool IsLoaded(int handle) => s_Loaded.Contains(handle);

        private static string NameOfBuildIndex(int index)
        {
            EnsureFirst();
            if (index >= 0 && index < s_BuildOrder.Count)
            {
                return s_BuildOrder[index];
            }
            return "Scene" + index;
        }

        private static void EnsureFirst()
        {
            if (s_Names.Count == 0)
            {
                SetFirstSceneName("Startup");
            }
        }

        /// <summary>The scene change itself, run by the frame pump.</summary>
        internal static void Finish(string sceneName, LoadSceneMode mode)
        {
            var oldScene = new Scene(s_Active);
            if (mode == LoadSceneMode.Single)
            {
                DestroySceneObjects();
            }
            s_Names.Add(sceneName);
            if (!s_BuildOrder.Contains(sceneName))
            {
                s_BuildOrder.Add(sceneName);
            }
            var newScene = new Scene(s_Names.Count);
            s_Loaded.Add(newScene.m_Handle);
            if (mode == LoadSceneMode.Single)
            {
                foreach (var handle in new List<int>(s_Loaded))
                {
                    if (handle != newScene.m_Handle)
                    {
                        s_Loaded.Remove(handle);
                        Raise(() => sceneUnloaded?.Invoke(new Scene(handle)));
                    }
                }
                s_Active = newScene.m_Handle;
                Raise(() => activeSceneChanged?.Invoke(oldScene, newScene));
            }
            Raise(() => sceneLoaded?.Invoke(newScene, mode));
        }

        /// <summary>Every root object of the scene that DontDestroyOnLoad does not keep, with its children.</summary>
        private static void DestroySceneObjects()
        {
            foreach (var go in EngineHost.SceneObjects())
            {
                if (!go.m_Destroyed && go.transform.parent == null && !go.m_DontDestroyOnLoad)
                {
                    go.DestroyNow();
                }
            }
        }

        private static void Raise(Action raise)
        {
            try
            {
                raise();
            }
            catch (Exception e)
            {
                Debug.LogException(e);
            }
        }
    }

    internal sealed class SceneLoadOperation : AsyncOperation
    {
        private readonly string m_SceneName;
        private readonly LoadSceneMode m_Mode;

        internal SceneLoadOperation(string sceneName, LoadSceneMode mode)
        {
            m_SceneName = sceneName;
            m_Mode = mode;
            m_Progress = 0.9f;
        }

        /// <summary>Waits while allowSceneActivation is false (progress stays 0.9), like Unity.</summary>
        internal override bool Poll()
        {
            if (!allowSceneActivation)
            {
                return false;
            }
            SceneManager.Finish(m_SceneName, m_Mode);
            return true;
        }
    }
}
