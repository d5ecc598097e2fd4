/*
 * A pooled entity that, on init, takes a container GameObject from GameObjectPool, keyed by the
 * define's Name, and places the define's prefab beneath it. After init it attaches the
 * EntityComponent types that EntityComponentTypes registers for TEntity. Before destroy it tears
 * those components down, and on destroy it returns both objects to the pool. DoInit must run
 * before DoAfterInit, because components are only attached when the container exists.
 * DoBeforeDestroy must run before DoDestroy, so components are released while their GameObject is
 * still held.
 */
using UnityEngine;
using Common;
using AppCore.Common;
using System.Collections.Generic;
using System.Reflection;
using Newtonsoft.Json;
using AppCore.Controllers;

namespace AppCore
{
    /// <summary>
    /// 自定义实体类
    /// </summary>
    /// <typeparam name="TEntity">实体类型</typeparam>
    /// <typeparam name="TDefine">定义类型</typeparam>
    [Poolable]
    public class CustomEntity<TEntity, TDefine> : Entity<TEntity, TDefine> where TEntity : class where TDefine : Define
    {
        /// <summary>
        /// 战斗控制器
        /// </summary>
        public IFightController FightController
        {
            // Reads the controller from the FightManager singleton on every access instead of
            // caching it, so it follows whichever controller is current.
            get { return FightManager.Instance.Controller; }
        }

        /// <summary>
        /// 游戏对象
        /// </summary>
        [JsonIgnore]
        public GameObject GameObject { get; private set; }

        /// <summary>
        /// 预制体对象
        /// </summary>
        [JsonIgnore]
        public GameObject Prefab { get; private set; }

        /// <summary>
        /// 初始化时的处理
        /// </summary>
        /// <param name="define">定义</param>
        /// <param name="id">编号</param>
        /// <param name="parent">父级游戏对象变换</param>
        [PoolableInit]
        public virtual void DoInit(TDefine define, long id, Transform parent)
        {
            // The two-argument overload runs first, and the check below reads the Define property
            // rather than the define parameter.
            DoInit(define, id);
            // With no prefab name, neither object is allocated and GameObject stays null, so
            // DoAfterInit attaches no components.
            if (!string.IsNullOrEmpty(Define.EntityPrefab))
            {
                GameObject = GameObjectPool.Allocate(Define.Name, parent);
                // The prefab is allocated as a child of the container's transform; DoDestroy frees
                // it before the container.
                Prefab = GameObjectPool.Allocate(Define.EntityPrefab, GameObject.transform, true);
            }
        }

        /// <summary>
        /// 初始化之后的处理
        /// </summary>
        [PoolableAfterInit]
        public override void DoAfterInit()
        {
            base.DoAfterInit();
            if (GameObject != null)
            {
                // The lookup uses the exact TEntity type, and null means no component type is
                // registered for it.
                var componentTypes = EntityComponentTypes.GetItem(typeof(TEntity));
                if (componentTypes != null)
                {
                    foreach (var componentType in componentTypes)
                    {
                        bool check = true;
                        // CheckValid is optional and is invoked with a null target and this entity
                        // as its only argument; a type without it is always attached.
                        var method = componentType.GetMethod("CheckValid");
                        if (method != null)
                        {
                            check = (bool)method.Invoke(null, new object[] { this });
                        }
                        if (check)
                        {
                            // GetOrAddComponent reuses a component that a pooled GameObject
                            // already carries instead of adding a second one.
                            var component = GameObject.GetOrAddComponent(componentType) as EntityComponent<TEntity>;
                            component.Init(this as TEntity);
                            _components.Add(component);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// 销毁时的处理
        /// </summary>
        [PoolableDestroy]
        public override void DoDestroy()
        {
            base.DoDestroy();
            // Each reference is nulled after Free, so a repeated DoDestroy finds nothing to free
            // twice.
            if (Prefab != null)
            {
                GameObjectPool.Free(Prefab);
                Prefab = null;
            }
            if (GameObject != null)
            {
                GameObjectPool.Free(GameObject);
                GameObject = null;
            }
        }

        /// <summary>
        /// 销毁之前的处理
        /// </summary>
        [PoolableBeforeDestroy]
        public override void DoBeforeDestroy()
        {
            base.DoBeforeDestroy();
            // Clearing the list means a reused pooled instance starts with no components from its
            // previous life.
            foreach (var component in _components)
            {
                component.Destroy();
            }
            _components.Clear();
        }

        /// <summary>
        /// 组件集合
        /// </summary>
        private readonly List<EntityComponent<TEntity>> _components = new List<EntityComponent<TEntity>>();
    }
}
