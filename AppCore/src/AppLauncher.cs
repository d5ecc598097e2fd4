/*
 * Unity entry component that forwards each frame's Update to App.Update and calls App.Exit when
 * the application quits.
 */
using Common;
using UnityEngine;

namespace AppCore
{
    public class AppLauncher : MonoBehaviour
    {
        public static AppLauncher Instance
        {
            get;
            private set;
        }

        public void Awake()
        {
            // Asks Unity for 60 frames per second, which sets how often App.Update runs.
            Application.targetFrameRate = 60;
        }

        public void Update()
        {
            Singleton<App>.Instance.Update();
        }

        [RuntimeInitializeOnLoadMethod(RuntimeInitializeLoadType.BeforeSceneLoad)]
        static void OnBeforeSceneLoad()
        {
            // Runs before the first scene loads: it reuses an existing AppLauncher or creates one
            // on a new GameObject, then keeps it across scene loads.
            Instance = FindObjectOfType<AppLauncher>() ?? new GameObject("AppController").AddComponent<AppLauncher>();
            DontDestroyOnLoad(Instance);
            Application.quitting += OnQuit;
        }

        static void OnQuit()
        {
            // The handler unsubscribes itself before exiting, so it runs once per subscription.
            Application.quitting -= OnQuit;
            Singleton<App>.Instance.Exit();
        }
    }
}
