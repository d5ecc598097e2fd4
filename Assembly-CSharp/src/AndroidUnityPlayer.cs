/*
 * Keeps one persistent AndroidUnityPlayer component that reaches the Android activity and routes
 * incoming JSON messages to handlers by id. Instance finds or creates the component and marks it
 * to survive scene loads. JavaObject fetches the current activity from the UnityPlayer Java class
 * on first use. Callers register one Action per id, and HandleMessage reads each JSON string into
 * an id and a parameter token, then calls the matching handler.
 */
using System;
using System.Collections.Generic;
using AppCore.Models;
using MessagePack;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using UnityEngine;

public class AndroidUnityPlayer : MonoBehaviour
{
    public const string Base64StrBytes = "Base64StrBytes";
    public const string ResultKey = "Result";

    private static AndroidUnityPlayer _instance;

    public static AndroidUnityPlayer Instance
    {
        get
        {
            if (_instance == null)
            {
                // FindObjectOfType returns a true null when no component exists, so ?? falls
                // through to creating a new GameObject.
                _instance = FindObjectOfType<AndroidUnityPlayer>() ?? new GameObject("AndroidUnityPlayer").AddComponent<AndroidUnityPlayer>();
                DontDestroyOnLoad(_instance);
            }
            return _instance;
        }
    }

    private readonly Dictionary<string, Action<JToken>> _handlers = new Dictionary<string, Action<JToken>>();

    private AndroidJavaObject _javaObject;
    public AndroidJavaObject JavaObject
    {
        get
        {
            if (_javaObject == null)
            {
                AndroidJavaClass activityClass = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
                _javaObject = activityClass.GetStatic<AndroidJavaObject>("currentActivity");
            }
            return _javaObject;
        }
    }

    public void RegisterMessageHandler(string id, Action<JToken> handler)
    {
        // Add throws on an id that is already registered, so unregister it before registering it
        // again.
        _handlers.Add(id, handler);
    }

    public void UnregisterMessageHandler(string id)
    {
        _handlers.Remove(id);
    }

    private void HandleMessage(string json)
    {
        var message = JsonConvert.DeserializeObject<Message>(json);
        // A message whose id has no handler is dropped without any log.
        if (_handlers.TryGetValue(message.Id, out var handler))
        {
            handler(message.Param);
        }
    }

    public enum ResultCode
    {
        Success = 1,
        Failed = 2,
        Cancel = 3,
    }

    class Message
    {
        public string Id { get; set; }
        public JToken Param { get; set; }
    }
}
