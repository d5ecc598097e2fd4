// Stand-in for Unity's AndroidJavaObject and AndroidJavaClass: this player is not Android, so creating one throws a clear exception.
using System;

namespace UnityEngine
{
    /// <summary>Java objects exist only in an Android player; every constructor throws NotSupportedException.</summary>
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

        public void Call(string methodName, params object[] args) => throw NotAndroid(methodName);
        public T Call<T>(string methodName, params object[] args) => throw NotAndroid(methodName);
        public void CallStatic(string methodName, params object[] args) => throw NotAndroid(methodName);
        public T CallStatic<T>(string methodName, params object[] args) => throw NotAndroid(methodName);
        public T Get<T>(string fieldName) => throw NotAndroid(fieldName);
        public T GetStatic<T>(string fieldName) => throw NotAndroid(fieldName);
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
            throw NotAndroid(className);
        }
    }
}
