// Stand-in for Unity's AndroidJavaObject and AndroidJavaClass: this player is not Android; the phone's activity (UnityPlayer.currentActivity) takes its analytics calls (PhoneAnalytics), any other Java object or call throws a clear exception.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>Java objects exist only in an Android player; every constructor but the activity's throws NotSupportedException.</summary>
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

        public void Call(string methodName, params object[] args)
        {
            if (!PhoneAnalytics.Take(methodName, args))
                throw NotAndroid(methodName);
        }

        public T Call<T>(string methodName, params object[] args) => throw NotAndroid(methodName);
        public void CallStatic(string methodName, params object[] args) => throw NotAndroid(methodName);
        public T CallStatic<T>(string methodName, params object[] args) => throw NotAndroid(methodName);
        public T Get<T>(string fieldName) => throw NotAndroid(fieldName);
        public T GetStatic<T>(string fieldName) => PhoneAnalytics.Activity(this, fieldName) is T activity ? activity : throw NotAndroid(fieldName);
        public void Set<T>(string fieldName, T val) => throw NotAndroid(fieldName);
        public void SetStatic<T>(string fieldName, T val) => throw NotAndroid(fieldName);

        public void Dispose()
        {
        }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className)
        {
            if (className != PhoneAnalytics.UnityPlayer)
                throw NotAndroid(className);
        }
    }

    /// <summary>
    /// The phone's analytics SDK (TouTiao's), reached through the activity: it takes `init` and each `reportEvent...`
    /// call, keeps them in Calls (as "name(arg, arg...)") for the host to read and writes them to the log.
    /// </summary>
    public static class PhoneAnalytics
    {
        internal const string UnityPlayer = "com.unity3d.player.UnityPlayer";

        public static List<string> Calls { get; } = new List<string>();

        /// <summary>UnityPlayer's static currentActivity; null for any other field.</summary>
        internal static AndroidJavaObject Activity(AndroidJavaObject owner, string fieldName)
        {
            return owner is AndroidJavaClass && fieldName == "currentActivity" ? new AndroidJavaObject() : null;
        }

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
}
