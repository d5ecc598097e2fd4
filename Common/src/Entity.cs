/*
 * Base class for pooled entities that hold an id and a define, with init, after-init,
 * before-destroy and destroy methods marked by pool attributes so subclasses can override them.
 */
using Newtonsoft.Json;
using System;

namespace Common
{
    [Poolable]
    public class Entity<TEntity, TDefine> : IDisposable where TEntity : class where TDefine : Define
    {
        public long Id { get; private set; }
        [JsonIgnore]
        public TDefine Define { get; private set; }
        [JsonIgnore]
        public Action<TEntity> OnDestroy { get; set; }

        [PoolableInit]
        public virtual void DoInit(TDefine define, long id)
        {
            Define = define;
            Id = id;
        }

        [PoolableAfterInit]
        public virtual void DoAfterInit()
        {
        }

        [PoolableDestroy]
        public virtual void DoDestroy()
        {
        }

        [PoolableBeforeDestroy]
        public virtual void DoBeforeDestroy()
        {
            // Passes this cast to TEntity, which is null unless the entity derives from TEntity.
            OnDestroy?.Invoke(this as TEntity);
        }

        public void Destroy()
        {
            // Returns this entity to the shared ObjectPool rather than disposing it.
            Singleton<ObjectPool>.Instance.Return(this);
        }

        public virtual void Dispose()
        {
        }
    }
}
