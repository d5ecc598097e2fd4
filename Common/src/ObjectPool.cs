/*
 * Pools instances of classes marked Poolable, keeping one repository per type registered when the
 * pool is constructed. Rent pops a free instance, or creates one, and records it as in use under
 * the lock. Outside the lock it then calls the instance's Init method with the given arguments,
 * followed by AfterInit. Return runs BeforeDestroy then Destroy and pushes the instance back on
 * the free stack. Lifecycle methods are found by attribute and bound as delegates to each instance
 * once, when it is created. Rent gives null for unregistered types, and Return ignores them.
 */
using System;
using System.Collections.Generic;
using System.Reflection;

namespace Common
{
    /// <summary>
    /// Marks a class for pooling. The ObjectPool constructor creates a repository for each type
    /// passed to its AttributeHelper.Foreach callback, and only those types can be rented.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class)]
    public class PoolableAttribute: Attribute
    {
    }
    
    /// <summary>
    /// Marks the method bound as Init. Its parameters must match the argument types of the Rent
    /// overload that first creates the instance, or Delegate.CreateDelegate throws.
    /// </summary>
    [AttributeUsage(AttributeTargets.Method)]
    public class PoolableInitAttribute: Attribute
    {
    }
    
    /// <summary>
    /// Marks a parameterless void method that is called after Init on every Rent.
    /// </summary>
    [AttributeUsage(AttributeTargets.Method)]
    public class PoolableAfterInitAttribute: Attribute
    {
    }
	
    /// <summary>
    /// Marks a parameterless void method that is called on Return, after BeforeDestroy.
    /// </summary>
    [AttributeUsage(AttributeTargets.Method)]
    public class PoolableDestroyAttribute: Attribute
    {
    }
    
    /// <summary>
    /// Marks a parameterless void method that is called first on Return, before Destroy.
    /// </summary>
    [AttributeUsage(AttributeTargets.Method)]
    public class PoolableBeforeDestroyAttribute: Attribute
    {
    }

    public class ObjectPool : Singleton<ObjectPool>, IDisposable
    {
        /// <summary>
        /// Per-type record holding the lifecycle methods, looked up once by attribute, and the
        /// instances. FreeObjects is a stack, so the most recently returned instance is reused
        /// first. UsedObjects maps each rented instance to its context.
        /// </summary>
        private class ObjectRepository
        {
            public MethodInfo Init { get; }
            public MethodInfo AfterInit { get; }
            public MethodInfo Destroy { get; }
            public MethodInfo BeforeDestroy { get; }

            public Stack<ObjectContext> FreeObjects { get; }
            public Dictionary<object, ObjectContext> UsedObjects { get; }

            public ObjectRepository(Type type)
            {
                Init = AttributeHelper.GetMethod<PoolableInitAttribute>(type);
                AfterInit = AttributeHelper.GetMethod<PoolableAfterInitAttribute>(type);
                Destroy = AttributeHelper.GetMethod<PoolableDestroyAttribute>(type);
                BeforeDestroy = AttributeHelper.GetMethod<PoolableBeforeDestroyAttribute>(type);

                FreeObjects = new Stack<ObjectContext>();
                UsedObjects = new Dictionary<object, ObjectContext>();
            }
        }

        /// <summary>
        /// Holds an instance together with its lifecycle methods bound as delegates. Init is kept
        /// as a plain Delegate because its type depends on the Rent overload used at creation, and
        /// it is never rebound afterwards.
        /// </summary>
        private class ObjectContext
        {
            public object Object { get; }
            public Delegate Init { get; set; }
            public Action AfterInit { get; set; }
            public Action Destroy { get; set; }
            public Action BeforeDestroy { get; set; }

            public ObjectContext(object obj)
            {
                Object = obj;
            }
        }

        private readonly Dictionary<Type, ObjectRepository> _typeRepositories =
            new Dictionary<Type, ObjectRepository>();

        private readonly object _lock = new object();

        /// <summary>
        /// The set of poolable types is fixed here. Dictionary.Add throws if the same type is
        /// reported twice.
        /// </summary>
        public ObjectPool()
        {
            lock (_lock)
            {
                AttributeHelper.Foreach<PoolableAttribute>((attribute, type) =>
                {
                    _typeRepositories.Add(type, new ObjectRepository(type));
                    return true;
                });
            }
        }

        /// <summary>
        /// The finalizer runs the same disposal as an explicit Dispose call.
        /// </summary>
        ~ObjectPool()
        {
            Dispose();
        }

        /// <summary>
        /// Disposes every pooled instance that implements IDisposable, whether free or rented, then
        /// drops all repositories. After that every Rent returns null and Return ignores
        /// everything. This method does not take the lock.
        /// </summary>
        public void Dispose()
        {
            foreach (var repository in _typeRepositories.Values)
            {
                foreach (var context in repository.FreeObjects)
                {
                    if (context.Object is IDisposable disposable)
                    {
                        disposable?.Dispose();
                    }
                }

                foreach (var context in repository.UsedObjects.Values)
                {
                    if (context.Object is IDisposable disposable)
                    {
                        disposable?.Dispose();
                    }
                }
            }

            _typeRepositories.Clear();
        }

        /// <summary>
        /// Each overload passes two closures to the private Rent: one builds a context whose Init
        /// delegate has the matching Action type, and the other invokes Init with the captured
        /// arguments. The as cast gives null when a reused instance was created through an overload
        /// with other argument types, and Init is then skipped for that rent. For example, an
        /// instance created by Rent(type, 5) and later reused through Rent(type, 5L) does not get
        /// Init called.
        /// </summary>
        public object Rent(Type type)
        {
            return Rent(type, repository => CreateContext(type, repository, typeof(Action)),
                context => { (context.Init as Action)?.Invoke(); });
        }

        public object Rent<TArg0>(Type type, TArg0 arg0)
        {
            return Rent(type, repository => CreateContext(type, repository, typeof(Action<TArg0>)),
                context => { (context.Init as Action<TArg0>)?.Invoke(arg0); });
        }
        
        public object Rent<TArg0, TArg1>(Type type, TArg0 arg0, TArg1 arg1)
        {
            return Rent(type, repository => CreateContext(type, repository, typeof(Action<TArg0, TArg1>)),
                context => { (context.Init as Action<TArg0, TArg1>)?.Invoke(arg0, arg1); });
        }

        public object Rent<TArg0, TArg1, TArg2>(Type type, TArg0 arg0, TArg1 arg1, TArg2 arg2)
        {
            return Rent(type, repository => CreateContext(type, repository, typeof(Action<TArg0, TArg1, TArg2>)),
                context => { (context.Init as Action<TArg0, TArg1, TArg2>)?.Invoke(arg0, arg1, arg2); });
        }

        public object Rent<TArg0, TArg1, TArg2, TArg3>(Type type, TArg0 arg0, TArg1 arg1, TArg2 arg2, TArg3 arg3)
        {
            return Rent(type,
                        repository => CreateContext(type, repository, typeof(Action<TArg0, TArg1, TArg2, TArg3>)),
                        context =>
                        {
                            (context.Init as Action<TArg0, TArg1, TArg2, TArg3>)?.Invoke(arg0, arg1, arg2, arg3);
                        });
        }

        public object Rent<TArg0, TArg1, TArg2, TArg3, TArg4>(Type type, TArg0 arg0, TArg1 arg1, TArg2 arg2, TArg3 arg3,
                                                              TArg4 arg4)
        {
            return Rent(type,
                        repository => CreateContext(type, repository, typeof(Action<TArg0, TArg1, TArg2, TArg3, TArg4>)),
                        context =>
                        {
                            (context.Init as Action<TArg0, TArg1, TArg2, TArg3, TArg4>)?.Invoke(arg0, arg1, arg2, arg3,
                                arg4);
                        });
        }

        public object Rent<TArg0, TArg1, TArg2, TArg3, TArg4, TArg5>(Type type, TArg0 arg0, TArg1 arg1, TArg2 arg2,
                                                                     TArg3 arg3, TArg4 arg4, TArg5 arg5)
        {
            return Rent(type,
                        repository =>
                            CreateContext(type, repository, typeof(Action<TArg0, TArg1, TArg2, TArg3, TArg4, TArg5>)),
                        context =>
                        {
                            (context.Init as Action<TArg0, TArg1, TArg2, TArg3, TArg4, TArg5>)?.Invoke(arg0, arg1, arg2,
                                arg3, arg4, arg5);
                        });
        }

        public object Rent<TArg0, TArg1, TArg2, TArg3, TArg4, TArg5, TArg6>(Type type, TArg0 arg0, TArg1 arg1, TArg2 arg2,
                                                                            TArg3 arg3, TArg4 arg4, TArg5 arg5,
                                                                            TArg6 arg6)
        {
            return Rent(type,
                        repository => CreateContext(type, repository,
                            typeof(Action<TArg0, TArg1, TArg2, TArg3, TArg4, TArg5, TArg6>)),
                        context =>
                        {
                            (context.Init as Action<TArg0, TArg1, TArg2, TArg3, TArg4, TArg5, TArg6>)?.Invoke(arg0,
                                arg1, arg2, arg3, arg4, arg5, arg6);
                        });
        }

        public object Rent<TArg0, TArg1, TArg2, TArg3, TArg4, TArg5, TArg6, TArg7>(Type type, TArg0 arg0, TArg1 arg1,
                                                                                   TArg2 arg2, TArg3 arg3, TArg4 arg4,
                                                                                   TArg5 arg5, TArg6 arg6, TArg7 arg7)
        {
            return Rent(type,
                        repository => CreateContext(type, repository,
                            typeof(Action<TArg0, TArg1, TArg2, TArg3, TArg4, TArg5, TArg6, TArg7>)),
                        context =>
                        {
                            (context.Init as Action<TArg0, TArg1, TArg2, TArg3, TArg4, TArg5, TArg6, TArg7>)?.Invoke(
                                arg0, arg1, arg2,
                                arg3, arg4, arg5, arg6, arg7);
                        });
        }

        public object Rent<TArg0, TArg1, TArg2, TArg3, TArg4, TArg5, TArg6, TArg7, TArg8>(Type type, TArg0 arg0,
                                                                                          TArg1 arg1, TArg2 arg2,
                                                                                          TArg3 arg3, TArg4 arg4,
                                                                                          TArg5 arg5, TArg6 arg6,
                                                                                          TArg7 arg7, TArg8 arg8)
        {
            return Rent(type,
                        repository => CreateContext(type, repository,
                            typeof(Action<TArg0, TArg1, TArg2, TArg3, TArg4, TArg5, TArg6, TArg7, TArg8>)),
                        context =>
                        {
                            (context.Init as
                                Action<TArg0, TArg1, TArg2, TArg3, TArg4, TArg5, TArg6, TArg7, TArg8>)?.Invoke(
                                arg0, arg1,
                                arg2, arg3, arg4, arg5, arg6, arg7, arg8);
                        });
        }

        public object Rent<TArg0, TArg1, TArg2, TArg3, TArg4, TArg5, TArg6, TArg7, TArg8, TArg9>(Type type, TArg0 arg0,
                                                                                                 TArg1 arg1, TArg2 arg2,
                                                                                                 TArg3 arg3,
                                                                                                 TArg4 arg4, TArg5 arg5,
                                                                                                 TArg6 arg6, TArg7 arg7,
                                                                                                 TArg8 arg8, TArg9 arg9)
        {
            return Rent(type,
                        repository => CreateContext(type, repository,
                            typeof(Action<TArg0, TArg1, TArg2, TArg3, TArg4, TArg5, TArg6, TArg7, TArg8, TArg9>)),
                        context =>
                        {
                            (context.Init as
                                Action<TArg0, TArg1, TArg2, TArg3, TArg4, TArg5, TArg6, TArg7, TArg8, TArg9>)?.Invoke(
                                arg0,
                                arg1, arg2,
                                arg3, arg4, arg5, arg6, arg7, arg8, arg9);
                        });
        }

        /// <summary>
        /// The typed overloads rent by typeof(T) and cast with as, so an unregistered T gives null.
        /// </summary>
        public T Rent<T>() where T: class
        {
            return Rent(typeof(T)) as T;
        }

        public T Rent<T, TArg0>(TArg0 arg0) where T: class
        {
            return Rent(typeof(T), arg0) as T;
        }
        
        public T Rent<T, TArg0, TArg1>(TArg0 arg0, TArg1 arg1) where T: class
        {
            return Rent(typeof(T), arg0, arg1) as T;
        }

        public T Rent<T, TArg0, TArg1, TArg2>(TArg0 arg0, TArg1 arg1, TArg2 arg2) where T: class
        {
            return Rent(typeof(T), arg0, arg1, arg2) as T;
        }

        public T Rent<T, TArg0, TArg1, TArg2, TArg3>(TArg0 arg0, TArg1 arg1, TArg2 arg2, TArg3 arg3) where T: class
        {
            return Rent(typeof(T), arg0, arg1, arg2, arg3) as T;
        }

        public T Rent<T, TArg0, TArg1, TArg2, TArg3, TArg4>(TArg0 arg0, TArg1 arg1, TArg2 arg2, TArg3 arg3, TArg4 arg4)
            where T: class
        {
            return Rent(typeof(T), arg0, arg1, arg2, arg3, arg4) as T;
        }

        public T Rent<T, TArg0, TArg1, TArg2, TArg3, TArg4, TArg5>(TArg0 arg0, TArg1 arg1, TArg2 arg2, TArg3 arg3,
            TArg4 arg4, TArg5 arg5)
            where T: class
        {
            return Rent(typeof(T), arg0, arg1, arg2, arg3, arg4, arg5) as T;
        }

        public T Rent<T, TArg0, TArg1, TArg2, TArg3, TArg4, TArg5, TArg6>(TArg0 arg0, TArg1 arg1, TArg2 arg2,
            TArg3 arg3, TArg4 arg4, TArg5 arg5, TArg6 arg6)
            where T: class
        {
            return Rent(typeof(T), arg0, arg1, arg2, arg3, arg4, arg5, arg6) as T;
        }

        public T Rent<T, TArg0, TArg1, TArg2, TArg3, TArg4, TArg5, TArg6, TArg7>(TArg0 arg0, TArg1 arg1, TArg2 arg2,
            TArg3 arg3, TArg4 arg4, TArg5 arg5, TArg6 arg6, TArg7 arg7)
            where T: class
        {
            return Rent(typeof(T), arg0, arg1, arg2, arg3, arg4, arg5, arg6, arg7) as T;
        }

        public T Rent<T, TArg0, TArg1, TArg2, TArg3, TArg4, TArg5, TArg6, TArg7, TArg8>(TArg0 arg0, TArg1 arg1, TArg2 arg2, TArg3 arg3,
            TArg4 arg4, TArg5 arg5, TArg6 arg6, TArg7 arg7, TArg8 arg8) where T: class
        {
            return Rent(typeof(T), arg0, arg1, arg2, arg3, arg4, arg5, arg6, arg7, arg8) as T;
        }

        public T Rent<T, TArg0, TArg1, TArg2, TArg3, TArg4, TArg5, TArg6, TArg7, TArg8, TArg9>(TArg0 arg0, TArg1 arg1, TArg2 arg2, TArg3 arg3,
            TArg4 arg4, TArg5 arg5, TArg6 arg6, TArg7 arg7, TArg8 arg8, TArg9 arg9) where T: class
        {
            return Rent(typeof(T), arg0, arg1, arg2, arg3, arg4, arg5, arg6, arg7, arg8, arg9) as T;
        }

        /// <summary>
        /// Looks the object up by its runtime type, so only instances of exactly a registered type
        /// are accepted. Objects not currently rented, including a second return of the same
        /// instance, are ignored.
        /// </summary>
        public void Return(object obj)
        {
            if (obj == null)
                return;
            lock (_lock)
            {
                var type = obj.GetType();
                if (_typeRepositories.TryGetValue(type, out var repository))
                {
                    if (repository.UsedObjects.TryGetValue(obj, out var context))
                    {
                        // The instance is removed before the callbacks run. The finally block puts
                        // it back on the free stack even when BeforeDestroy or Destroy throws, and
                        // the exception still reaches the caller; the callbacks run while the lock
                        // is held.
                        repository.UsedObjects.Remove(obj);
                        try
                        {
                            context.BeforeDestroy?.Invoke();
                            context.Destroy?.Invoke();
                        }
                        finally
                        {
                            repository.FreeObjects.Push(context);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Logs each type that still has rented instances, with their count. It reads the
        /// repositories without taking the lock.
        /// </summary>
        public void DumpLeaks()
        {
            foreach (var kv in _typeRepositories)
            {
                var key = kv.Key;
                var repository = kv.Value;
                if (repository.UsedObjects.Count > 0)
                {
                    Logger.Instance.LogWarning("ObjectPool Leaks Type: {0}, UsedObjects: {1}", key.Name,
                        repository.UsedObjects.Count);
                }
            }
        }

        /// <summary>
        /// Only the bookkeeping is locked. Init and AfterInit run outside the lock on the caller's
        /// thread, after the instance is already recorded as used. Returns null when the type has
        /// no repository.
        /// </summary>
        private object Rent(Type type, Func<ObjectRepository, ObjectContext> createContext,
                            Action<ObjectContext> initObject)
        {
            ObjectContext context = null;
            lock (_lock)
            {
                if (_typeRepositories.TryGetValue(type, out var repository))
                {
                    if (repository.FreeObjects.Count > 0)
                    {
                        context = repository.FreeObjects.Pop();
                    }
                    else
                    {
                        // Construction and delegate binding happen inside the lock, so other rents
                        // and returns wait while they run.
                        context = createContext(repository);
                    }

                    // UsedObjects is keyed by the instance itself. Types that override Equals and
                    // GetHashCode can therefore collide here, and Add throws.
                    repository.UsedObjects.Add(context.Object, context);
                }
            }

            if (context != null)
            {
                initObject(context);
                context.AfterInit?.Invoke();
                return context.Object;
            }

            return null;
        }

        /// <summary>
        /// Returns null when the type has no method with that attribute, which the callers treat as
        /// nothing to call.
        /// </summary>
        private Delegate CreateDelegate(Type type, MethodInfo method, object target)
        {
            if (method != null)
                return Delegate.CreateDelegate(type, target, method);
            return null;
        }

        /// <summary>
        /// Activator.CreateInstance needs a public parameterless constructor. Each delegate is
        /// bound to the new instance, so later calls reach that object without reflection. A method
        /// whose signature does not fit its delegate type makes CreateDelegate throw, and the
        /// instance is then never pooled.
        /// </summary>
        private ObjectContext CreateContext(Type objectType, ObjectRepository repository, Type initActionType)
        {
            var context = new ObjectContext(Activator.CreateInstance(objectType));
            context.Init = CreateDelegate(initActionType, repository.Init, context.Object);
            context.AfterInit = CreateDelegate(typeof(Action), repository.AfterInit, context.Object) as Action;
            context.Destroy = CreateDelegate(typeof(Action), repository.Destroy, context.Object) as Action;
            context.BeforeDestroy =
                CreateDelegate(typeof(Action), repository.BeforeDestroy, context.Object) as Action;
            return context;
        }
    }
}
