// Stand-in for Unity's AndroidJavaObject and AndroidJavaClass: the one Java object here is the phone's activity (com.unity3d.player.UnityPlayer's currentActivity), which answers the calls the game makes of it; any other Java class, object or call throws a clear exception.
using System;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    /// <summary>Java objects exist only in an Android player: but the activity, every constructor and call throws NotSupportedException.</summary>
    public class AndroidJavaObject : IDisposable
    {
        public AndroidJavaObject(string className, params object[] args)
        {
            throw NotAndroid(className);
        }

        internal AndroidJavaObject()
        {
        }

        internal static NotSupportedException NotAndroid(string className)
        {
            return new NotSupportedException(
                $"AndroidJavaObject '{className}' needs an Android player; this player runs as {Application.platform}.");
        }

        public virtual void Call(string methodName, params object[] args) => throw NotAndroid(methodName);
        public T Call<T>(string methodName, params object[] args) => throw NotAndroid(methodName);
        public void CallStatic(string methodName, params object[] args) => throw NotAndroid(methodName);
        public T CallStatic<T>(string methodName, params object[] args) => throw NotAndroid(methodName);
        public T Get<T>(string fieldName) => throw NotAndroid(fieldName);
        public virtual T GetStatic<T>(string fieldName) => throw NotAndroid(fieldName);
        public void Set<T>(string fieldName, T val) => throw NotAndroid(fieldName);

        public void Dispose()
        {
        }
    }

    /// <summary>
    /// The phone's analytics SDK (TouTiao's), reached through the activity: it takes `init` and each `reportEvent...`
    /// call, keeps them in Calls (as "name(arg, arg...)") for the host to read and writes them to the log.
    /// </summary>
    public static class PhoneAnalytics
    {
        public static System.Collections.Generic.List<string> Calls { get; } = new System.Collections.Generic.List<string>();

        internal static bool Take(string methodName, object[] args)
        {
            if (methodName != "init" && !methodName.StartsWith("reportEvent", StringComparison.Ordinal))
                return false;
            var call = methodName + "(" + string.Join(", ", args) + ")";
            Calls.Add(call);
            Debug.Log("Phone analytics: " + call);
            return true;
        }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        private const string UnityPlayer = "com.unity3d.player.UnityPlayer";

        public AndroidJavaClass(string className)
        {
            if (className != UnityPlayer)
                throw NotAndroid(className);
        }

        public override T GetStatic<T>(string fieldName) => fieldName == "currentActivity" ? (T)(object)new AndroidActivity() : throw NotAndroid(fieldName);
    }

    /// <summary>
    /// The phone's activity, its methods by name. takePhoto answers AndroidNative's handler as the phone's
    /// UnitySendMessage does, with the newest image of EngineHost.PicturesPath (Result 1, its bytes in base 64), or
    /// Result 2 (failed) when there is none; saveImage(path, mime) copies the file into that folder. PhoneAnalytics
    /// takes its calls first.
    /// </summary>
    internal sealed class AndroidActivity : AndroidJavaObject
    {
        private static readonly string[] ImageExtensions = { ".png", ".jpg", ".jpeg" };

        public override void Call(string methodName, params object[] args)
        {
            if (PhoneAnalytics.Take(methodName, args))
                return;
            switch (methodName)
            {
                case "takePhoto":
                    var file = Directory.Exists(EngineHost.PicturesPath)
                        ? new DirectoryInfo(EngineHost.PicturesPath).GetFiles().Where(f => ImageExtensions.Contains(f.Extension.ToLowerInvariant())).OrderBy(f => f.LastWriteTimeUtc).LastOrDefault()
                        : null;
                    var param = file == null ? "{\"Result\":2}" : "{\"Result\":1,\"Base64StrBytes\":\"" + Convert.ToBase64String(File.ReadAllBytes(file.FullName)) + "\"}";
                    UnitySendMessage("AndroidNative", "HandleMessage", "{\"Id\":\"takePhoto\",\"Param\":" + param + "}");
                    break;
                case "saveImage":
                    Directory.CreateDirectory(EngineHost.PicturesPath);
                    File.Copy((string)args[0], Path.Combine(EngineHost.PicturesPath, Path.GetFileName((string)args[0])), true);
                    break;
                default:
                    throw NotAndroid(methodName);
            }
        }

        /// <summary>Sends the message (one string argument) to the behaviours of the objects of that name.</summary>
        private static void UnitySendMessage(string objectName, string methodName, string message)
        {
            foreach (var behaviour in Object.FindObjectsOfType<MonoBehaviour>().Where(b => b.gameObject.name == objectName))
                Lifecycle.Send(behaviour, methodName, message);
        }
    }
}
