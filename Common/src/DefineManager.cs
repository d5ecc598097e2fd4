/*
 * Loads config-driven definitions and builds entities from them through the object pool. Start
 * must run first: it indexes every [Entity] class by name, then deserializes each entry of every
 * [Define]-marked class's config file into that class, links each entry to the entity class its
 * EntityType names, and groups it by define class. GetDefine and the name-based CreateEntity
 * overloads read these indexes, and the Define-taking overloads forward to the name-based ones.
 * ForeachDefines walks the per-class groups.
 */
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;

namespace Common
{
    public class DefineManager : Singleton<DefineManager>
    {
        /// <summary>
        /// Entity classes keyed by short type name (Type.Name, without namespace); two classes with
        /// the same name make Start throw from Dictionary.Add.
        /// </summary>
        private readonly Dictionary<string, Type> _entityTypes = new Dictionary<string, Type>();
        /// <summary>
        /// Every loaded define keyed by its config key, paired with its resolved entity class, or
        /// with null when no entity class matches.
        /// </summary>
        private readonly Dictionary<string, (Define Define, Type EntityType)> _defineTypes = new Dictionary<string, (Define Define, Type EntityType)>();
        /// <summary>
        /// Defines grouped by the exact attribute-marked class they were deserialized into, in load
        /// order, for ForeachDefines.
        /// </summary>
        private readonly Dictionary<Type, List<Define>> _typedDefines = new Dictionary<Type, List<Define>>();

        public void Start()
        {
            // Entity classes are gathered first because the define pass below resolves each
            // define's EntityType string against them.
            AttributeHelper.Foreach<EntityAttribute>((entityAttribute, entityType) =>
            {
                _entityTypes.Add(entityType.Name, entityType);
                return true;
            });

            AttributeHelper.Foreach<DefineAttribute>((defineAttribute, defineType) =>
            {
                // The config is read as a JSON object whose property names become define names;
                // each value is deserialized into the marked class, which must derive from Define.
                foreach (var datum in Singleton<ConfigManager>.Instance.Get(defineAttribute.FileName) as JObject)
                {
                    var define = datum.Value.ToObject(defineType) as Define;
                    define.Name = datum.Key;
                    // For a property "Sword" with EntityType "Weapon", the define's Name becomes
                    // "Sword", and it is stored with typeof(Weapon) when an [Entity] class named
                    // Weapon exists, otherwise with null.
                    if (define.EntityType != null && _entityTypes.TryGetValue(define.EntityType, out var entityType))
                    {
                        // All config files share one dictionary of define keys, so the same key
                        // appearing twice throws ArgumentException.
                        _defineTypes.Add(datum.Key, (define, entityType));
                    }
                    else
                    {
                        _defineTypes.Add(datum.Key, (define, null));
                    }

                    // Each define class gets its list the first time one of its defines is loaded.
                    if (!_typedDefines.TryGetValue(defineType, out var defines))
                    {
                        defines = new List<Define>();
                        _typedDefines.Add(defineType, defines);
                    }
                    defines.Add(define);
                }

                return true;
            });
        }

        public void Stop()
        {
            // After Stop, name lookups return null and log an error until the dictionaries are
            // filled again.
            _entityTypes.Clear();
            _defineTypes.Clear();
        }

        /// <summary>
        /// A null or empty name returns null without logging; an unknown name logs an error and
        /// returns null.
        /// </summary>
        public Define GetDefine(string defineName)
        {
            if (!string.IsNullOrEmpty(defineName))
            {
                if (_defineTypes.TryGetValue(defineName, out var tuple))
                {
                    return tuple.Define;
                }

                Singleton<Logger>.Instance.LogError("The define name is not found: {0}", defineName);
            }

            return null;
        }

        /// <summary>
        /// Same lookup as above, but the result is cast with as, so a define of a different type
        /// also yields null, and that case is not logged.
        /// </summary>
        public TDefine GetDefine<TDefine>(string defineName) where TDefine : class
        {
            if (!string.IsNullOrEmpty(defineName))
            {
                if (_defineTypes.TryGetValue(defineName, out var tuple))
                {
                    return tuple.Define as TDefine;
                }

                Singleton<Logger>.Instance.LogError("The define name is not found: {0}", defineName);
            }

            return default;
        }

        /// <summary>
        /// Rents an instance of the entity class registered with the define and passes it the
        /// define cast to TDefine; the result is cast to TEntity, which gives null on a type
        /// mismatch. Missing names are handled as in GetDefine.
        /// </summary>
        public TEntity CreateEntity<TEntity, TDefine>(string defineName) where TEntity : class where TDefine : Define
        {
            if (!string.IsNullOrEmpty(defineName))
            {
                if (_defineTypes.TryGetValue(defineName, out var tuple))
                {
                    return Singleton<ObjectPool>.Instance.Rent<TDefine>(tuple.EntityType, tuple.Define as TDefine) as TEntity;
                }

                Singleton<Logger>.Instance.LogError("The define name is not found: {0}", defineName);
            }

            return default;
        }

        /// <summary>
        /// Adds one argument that is passed on to the pool's Rent; the overloads with up to five
        /// arguments follow the same pattern.
        /// </summary>
        public TEntity CreateEntity<TEntity, TDefine, TArg0>(string defineName, TArg0 arg0) where TEntity : class where TDefine : Define
        {
            if (!string.IsNullOrEmpty(defineName))
            {
                if (_defineTypes.TryGetValue(defineName, out var tuple))
                {
                    return Singleton<ObjectPool>.Instance.Rent<TDefine, TArg0>(tuple.EntityType, tuple.Define as TDefine, arg0) as TEntity;
                }

                Singleton<Logger>.Instance.LogError("The define name is not found: {0}", defineName);
            }

            return default;
        }

        public TEntity CreateEntity<TEntity, TDefine, TArg0, TArg1>(string defineName, TArg0 arg0, TArg1 arg1) where TEntity : class where TDefine : Define
        {
            if (!string.IsNullOrEmpty(defineName))
            {
                if (_defineTypes.TryGetValue(defineName, out var tuple))
                {
                    return Singleton<ObjectPool>.Instance.Rent<TDefine, TArg0, TArg1>(tuple.EntityType, tuple.Define as TDefine, arg0, arg1) as TEntity;
                }

                Singleton<Logger>.Instance.LogError("The define name is not found: {0}", defineName);
            }

            return default;
        }

        public TEntity CreateEntity<TEntity, TDefine, TArg0, TArg1, TArg2>(string defineName, TArg0 arg0, TArg1 arg1, TArg2 arg2) where TEntity : class where TDefine : Define
        {
            if (!string.IsNullOrEmpty(defineName))
            {
                if (_defineTypes.TryGetValue(defineName, out var tuple))
                {
                    return Singleton<ObjectPool>.Instance.Rent<TDefine, TArg0, TArg1, TArg2>(tuple.EntityType, tuple.Define as TDefine, arg0, arg1, arg2) as TEntity;
                }

                Singleton<Logger>.Instance.LogError("The define name is not found: {0}", defineName);
            }

            return default;
        }

        public TEntity CreateEntity<TEntity, TDefine, TArg0, TArg1, TArg2, TArg3>(string defineName, TArg0 arg0, TArg1 arg1, TArg2 arg2, TArg3 arg3) where TEntity : class where TDefine : Define
        {
            if (!string.IsNullOrEmpty(defineName))
            {
                if (_defineTypes.TryGetValue(defineName, out var tuple))
                {
                    return Singleton<ObjectPool>.Instance.Rent<TDefine, TArg0, TArg1, TArg2, TArg3>(tuple.EntityType, tuple.Define as TDefine, arg0, arg1, arg2, arg3) as TEntity;
                }

                Singleton<Logger>.Instance.LogError("The define name is not found: {0}", defineName);
            }

            return default;
        }

        public TEntity CreateEntity<TEntity, TDefine, TArg0, TArg1, TArg2, TArg3, TArg4>(string defineName, TArg0 arg0, TArg1 arg1, TArg2 arg2, TArg3 arg3, TArg4 arg4) where TEntity : class where TDefine : Define
        {
            if (!string.IsNullOrEmpty(defineName))
            {
                if (_defineTypes.TryGetValue(defineName, out var tuple))
                {
                    return Singleton<ObjectPool>.Instance.Rent<TDefine, TArg0, TArg1, TArg2, TArg3, TArg4>(tuple.EntityType, tuple.Define as TDefine, arg0, arg1, arg2, arg3, arg4) as TEntity;
                }

                Singleton<Logger>.Instance.LogError("The define name is not found: {0}", defineName);
            }

            return default;
        }

        /// <summary>
        /// Resolves by define.Name, so the define registered under that name is used rather than
        /// the instance passed; a null define returns null without logging.
        /// </summary>
        public TEntity CreateEntity<TEntity, TDefine>(Define define) where TEntity : class where TDefine : Define
        {
            if (define != null)
            {
                return CreateEntity<TEntity, TDefine>(define.Name);
            }

            return default;
        }

        public TEntity CreateEntity<TEntity, TDefine, TArg0>(Define define, TArg0 arg0) where TEntity : class where TDefine : Define
        {
            if (define != null)
            {
                return CreateEntity<TEntity, TDefine, TArg0>(define.Name, arg0);
            }

            return default;
        }

        public TEntity CreateEntity<TEntity, TDefine, TArg0, TArg1>(Define define, TArg0 arg0, TArg1 arg1) where TEntity : class where TDefine : Define
        {
            if (define != null)
            {
                return CreateEntity<TEntity, TDefine, TArg0, TArg1>(define.Name, arg0, arg1);
            }

            return default;
        }

        public TEntity CreateEntity<TEntity, TDefine, TArg0, TArg1, TArg2>(Define define, TArg0 arg0, TArg1 arg1, TArg2 arg2) where TEntity : class where TDefine : Define
        {
            if (define != null)
            {
                return CreateEntity<TEntity, TDefine, TArg0, TArg1, TArg2>(define.Name, arg0, arg1, arg2);
            }

            return default;
        }

        public TEntity CreateEntity<TEntity, TDefine, TArg0, TArg1, TArg2, TArg3>(Define define, TArg0 arg0, TArg1 arg1, TArg2 arg2, TArg3 arg3) where TEntity : class where TDefine : Define
        {
            if (define != null)
            {
                return CreateEntity<TEntity, TDefine, TArg0, TArg1, TArg2, TArg3>(define.Name, arg0, arg1, arg2, arg3);
            }

            return default;
        }

        public TEntity CreateEntity<TEntity, TDefine, TArg0, TArg1, TArg2, TArg3, TArg4>(Define define, TArg0 arg0, TArg1 arg1, TArg2 arg2, TArg3 arg3, TArg4 arg4) where TEntity : class where TDefine : Define
        {
            if (define != null)
            {
                return CreateEntity<TEntity, TDefine, TArg0, TArg1, TArg2, TArg3, TArg4>(define.Name, arg0, arg1, arg2, arg3, arg4);
            }

            return default;
        }

        /// <summary>
        /// Visits only the defines registered under exactly TDefine, not its subclasses. Returns
        /// false as soon as the callback returns false, and true when every define was visited or
        /// none exist.
        /// </summary>
        public bool ForeachDefines<TDefine>(Func<TDefine, bool> callback) where TDefine : Define
        {
            if (_typedDefines.TryGetValue(typeof(TDefine), out var defines))
            {
                foreach (var define in defines)
                {
                    if (!callback(define as TDefine))
                    {
                        return false;
                    }
                }
            }

            return true;
        }
    }
}
