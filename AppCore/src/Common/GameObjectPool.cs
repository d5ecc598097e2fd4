/*
 * Pools GameObject instances by resource name so that freed instances are reused instead of
 * destroyed. Each name has a Context holding the original to clone and a stack of freed instances.
 * Allocate loads the original through ResourcePool, or makes an empty GameObject when isResource
 * is false. AllocateAsync loads it through AsyncResourcePool and queues callers until it arrives.
 * _usedObjects maps each handed-out instance to its name, which Free uses to find the right stack.
 * Init must run for Unload to be hooked to ResourcePool; Unload then destroys every instance of
 * that path.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Common;

namespace AppCore.Common
{
    public static class GameObjectPool
    {
        /// <summary>
        /// AllocateAsync uses IsCompleted and OnCompleted to hold callers while the original loads;
        /// Allocate sets IsCompleted itself.
        /// </summary>
        private class Context
        {
            public GameObject Original { get; set; }
            public Stack<GameObject> FreeObjects { get; private set; }
            public bool IsCompleted { get; set; }
            public Action<Context> OnCompleted { get; set; }

            public Context()
            {
                FreeObjects = new Stack<GameObject>();
            }
        }

        private static readonly Dictionary<string, Context> _contexts = new Dictionary<string, Context>();
        private static readonly Dictionary<GameObject, string> _usedObjects = new Dictionary<GameObject, string>();

        public static void Init()
        {
            ResourcePool.OnUnload += Unload;
        }

        public static GameObject Allocate(string resName, Transform parent = null, bool isResource = true)
        {
            GameObject gameObject = null;
            if (string.IsNullOrEmpty(resName))
            {
                Debug.LogWarning("Allocate resource game object's name is null or empty");
                return null;
            }

            if (!_contexts.TryGetValue(resName, out var context))
            {
                context = new Context();
                _contexts.Add(resName, context);
            }

            if (context.FreeObjects.Count > 0)
            {
                gameObject = context.FreeObjects.Pop();
                if (parent != null)
                {
                    gameObject.transform.SetParent(parent);
                }
            }
            else
            {
                // Original is loaded once per context. After a failed load it is still null, so
                // the next call goes to ResourcePool again, which caches its result per path and
                // type.
                if (context.Original == null)
                {
                    if (isResource)
                    {
                        context.Original = ResourcePool.LoadResource<GameObject>(resName);
                        context.IsCompleted = true;
                        if (context.Original == null)
                        {
                            Debug.LogWarning($"Resource load is null: {resName}");
                            return gameObject;
                        }
                    }
                    else
                    {
                        context.Original = new GameObject(resName);
                        context.IsCompleted = true;
                    }
                }

                gameObject = UnityEngine.Object.Instantiate(context.Original, parent);
            }

            // Fresh clones and reused instances both pass through InitGameObject, which
            // reactivates them and resets their pose.
            InitGameObject(resName, gameObject);

            return gameObject;
        }

        public static void AllocateAsync(string resName, Transform parent, bool isResource,
            Action<GameObject> completed)
        {
            if (string.IsNullOrEmpty(resName))
            {
                Debug.LogWarning("Allocate resource game object's name is null or empty");
                completed?.Invoke(null);
                return;
            }

            if (_contexts.TryGetValue(resName, out var ctx))
            {
                // A completed context is served as in Allocate, except that a missing original
                // gives null instead of starting a new load.
                if (ctx.IsCompleted)
                {
                    GameObject gameObject = null;
                    if (ctx.FreeObjects.Count > 0)
                    {
                        gameObject = ctx.FreeObjects.Pop();
                        if (parent != null)
                        {
                            gameObject.transform.SetParent(parent);
                        }
                    }
                    else if (ctx.Original != null)
                    {
                        gameObject = UnityEngine.Object.Instantiate(ctx.Original, parent);
                    }

                    if (gameObject != null)
                    {
                        InitGameObject(resName, gameObject);
                    }
                    completed?.Invoke(gameObject);
                    return;
                }

                {
                    // While the load is still running, this caller gets a new clone once the
                    // original arrives, or null if the load failed.
                    ctx.OnCompleted += sender =>
                    {
                        if (sender.Original == null)
                        {
                            completed?.Invoke(null);
                            return;
                        }
                        var gameObject = UnityEngine.Object.Instantiate(sender.Original, parent);
                        InitGameObject(resName, gameObject);
                        completed?.Invoke(gameObject);
                    };
                }

                return;
            }

            // The context and its first callback are registered before the load starts.
            // AsyncResourcePool answers at once when it already holds the asset, which runs the
            // completion below before LoadResource returns.
            ctx = new Context();
            {
                ctx.OnCompleted += sender =>
                {
                    if (sender.Original == null)
                    {
                        completed?.Invoke(null);
                        return;
                    }
                    var gameObject = UnityEngine.Object.Instantiate(sender.Original, parent);
                    InitGameObject(resName, gameObject);
                    completed?.Invoke(gameObject);
                };
            }
            _contexts.Add(resName, ctx);

            AsyncResourcePool.LoadResource<GameObject>(resName, go =>
            {
                if (go == null)
                {
                    Debug.LogWarning($"Resource load is null: {resName}");
                }
                ctx.Original = go;
                ctx.IsCompleted = true;
                // Callbacks fire after Original and IsCompleted are set, so a caller arriving from
                // inside one takes the completed path; the list is cleared afterwards.
                ctx.OnCompleted?.Invoke(ctx);
                ctx.OnCompleted = null;
            });
        }

        public static void Free(GameObject gameObject)
        {
            if (gameObject == null)
            {
                Debug.LogWarning("Free resource game object is null");
                return;
            }

            // Only instances handed out by this pool and not yet freed pass this check, so freeing
            // the same object twice only logs a warning.
            if (!_usedObjects.TryGetValue(gameObject, out var resName))
            {
                Debug.LogWarning("Free resource game object is not allocated");
                return;
            }

            if (!_contexts.TryGetValue(resName, out var ctx))
            {
                Debug.LogWarning($"Free resource game object's name is not found: {resName}");
                return;
            }

            if (_usedObjects.Remove(gameObject))
            {
                // AutoFreeResource is stopped so that its timer and quit-fight handler cannot free
                // the object again while it sits in the pool.
                var autoFree = gameObject.GetComponent<AutoFreeResource>();
                if (autoFree != null)
                {
                    autoFree.Destroy();
                }
                gameObject.transform.SetParent(null);
                gameObject.SetActive(false);
                // Pooled objects are detached, hidden and kept alive across scene loads until
                // Allocate hands them out again.
                UnityEngine.Object.DontDestroyOnLoad(gameObject);

                ctx.FreeObjects.Push(gameObject);
            }
        }

        private static void InitGameObject(string resName, GameObject gameObject)
        {
            gameObject.SetActive(true);
            gameObject.transform.position = Vector3.zero;
            gameObject.transform.rotation = Quaternion.identity;
            // Add fails for an object that is already tracked; reused objects were removed from
            // the map in Free before being pushed.
            _usedObjects.Add(gameObject, resName);
            var autoFree = gameObject.GetComponent<AutoFreeResource>();
            if (autoFree != null)
            {
                autoFree.Init();
            }
        }

        private static void Unload(string path, UnityEngine.Object obj)
        {
            // For the unloaded path, the context's original reference is dropped, its pooled
            // instances are destroyed and its pending callbacks are discarded without being
            // called.
            _contexts.RemoveAll((resName, ctx) => resName == path, (resName, ctx) =>
            {
                ctx.Original = null;
                while (ctx.FreeObjects.Count > 0)
                {
                    UnityEngine.Object.Destroy(ctx.FreeObjects.Pop());
                }
                ctx.OnCompleted = null;
            });

            // In-use instances of that path are destroyed too, so references held by callers
            // become destroyed objects; AutoFreeResource is shut down first.
            _usedObjects.RemoveAll((go, res) => res == path, (go, res) =>
            {
                var autoFree = go != null ? go.GetComponent<AutoFreeResource>() : null;
                if (autoFree != null)
                {
                    autoFree.Destroy();
                }
                UnityEngine.Object.Destroy(go);
            });
        }
    }
}
