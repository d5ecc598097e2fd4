/*
 * Provides a singleton component that survives scene loads and links to the Android activity. It
 * also routes incoming JSON messages to handlers by id. Instance finds or creates the component,
 * and JavaObject fetches the current activity lazily from UnityPlayer. Callers register a handler
 * under an id. HandleMessage then deserializes a message, looks up its Id and passes its Param
 * token to the matching handler.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;
using UnityEngine;

public class AndroidNative : MonoBehaviour
{
    public const string Base64StrBytes = "Base64StrBytes";
    public const string ResultKey = "Result";

    public enum ResultCode
    {
        Success = 1,
        Failed = 2,
        Cancel = 3,
    }

    private static AndroidNative _instance;

    public static AndroidNative Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = FindObjectOfType<AndroidNative>();

                if (_instance == null)
                {
                    GameObject obj = new GameObject("AndroidNative");
                    _instance = obj.AddComponent<AndroidNative>();
                }

                DontDestroyOnLoad(_instance);
            }
            return _instance;
        }
    }

    private AndroidJavaObject _javaObject;

    public AndroidJavaObject JavaObject
    {
        get
        {
            if (_javaObject == null)
            {
                AndroidJavaClass unityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer");

                _javaObject = unityPlayer.GetStatic<AndroidJavaObject>("currentActivity");
            }
            return _javaObject;
        }
    }

    private readonly Dictionary<string, Action<JToken>> _handlers = new Dictionary<string, Action<JToken>>();

    public void RegisterMessageHandler(string id, Action<JToken> handler)
    {
        // Dictionary.Add throws if the id is already registered, so an id must be unregistered
        // before it can be registered again.
        _handlers.Add(id, handler);
    }
    public void UnregisterMessageHandler(string id)
    {
        _handlers.Remove(id);
    }
    private void HandleMessage(string json)
    {
        var msg = JsonConvert.DeserializeObject<Message>(json);
        // A message whose id has no handler is dropped without error.
        if (_handlers.TryGetValue(msg.Id, out Action<JToken> handle))
        {
            handle(msg.Param);
        }
    }

    private class Message
    {
        public string Id { get; set; }
        public JToken Param { get; set; }
    }
}
