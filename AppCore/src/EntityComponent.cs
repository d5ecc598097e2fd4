/*
 * Links MonoBehaviour components to entity types. EntityComponent stores its owning entity between
 * Init and Destroy. EntityComponentAttribute names the entity type a component class belongs to
 * and its Order. EntityComponentTypes.Start scans every type carrying that attribute, groups them
 * by entity type and sorts each group by Order, and GetItem returns a group. The two InitBefore
 * and InitAfter attributes only hold an entity type.
 */
using UnityEngine;
using Common;
using System;
using System.Collections.Generic;

namespace AppCore
{
    /// <summary>
    /// 实体类组件
    /// </summary>
    public class EntityComponent<T> : MonoBehaviour
    {
        /// <summary>
        /// 获取拥有者
        /// </summary>
        public T Entity { get; private set; }

        /// <summary>
        /// 初始化时的处理
        /// </summary>
        /// <param name="entity">实体</param>
        public virtual void Init(T entity)
        {
            // Init is the only place the owner is set, so Entity is default until it runs.
            Entity = entity;
        }

        /// <summary>
        /// 销毁时的处理
        /// </summary>
        public virtual void Destroy()
        {
            // Resetting to default, which is null for reference types, keeps a pooled GameObject's
            // component from holding a previous owner.
            Entity = default(T);
        }
    }

    /// <summary>
    /// 实体类组件特性
    /// </summary>
    [AttributeUsage(AttributeTargets.Class)]
    public class EntityComponentAttribute : Attribute
    {
        /// <summary>
        /// 获取实体类型
        /// </summary>
        public Type EntityType { get; }

        /// <summary>
        /// 获取顺序
        /// </summary>
        public int Order { get; }

        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="entityType">实体类型</param>
        /// <param name="order">顺序</param>
        public EntityComponentAttribute(Type entityType, int order = 0)
        {
            EntityType = entityType;
            // Order defaults to 0, and lower values sort first within a group.
            Order = order;
        }
    }

    /// <summary>
    /// 初始化之前的实体类组件特性
    /// </summary>
    [AttributeUsage(AttributeTargets.Class)]
    public class EntityComponentInitBeforeAttribute : Attribute
    {
        /// <summary>
        /// 获取实体类型
        /// </summary>
        public Type EntityType { get; }

        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="entityType">实体类型</param>
        public EntityComponentInitBeforeAttribute(Type entityType)
        {
            EntityType = entityType;
        }
    }

    /// <summary>
    /// 初始化之后的实体类组件特性
    /// </summary>
    [AttributeUsage(AttributeTargets.Class)]
    public class EntityComponentInitAfterAttribute : Attribute
    {
        /// <summary>
        /// 获取实体类型
        /// </summary>
        public Type EntityType { get; }

        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="entityType">实体类型</param>
        public EntityComponentInitAfterAttribute(Type entityType)
        {
            EntityType = entityType;
        }
    }

    /// <summary>
    /// 实体类组件类型管理器
    /// </summary>
    public static class EntityComponentTypes
    {
        /// <summary>
        /// 启动管理器
        /// </summary>
        public static void Start()
        {
            AttributeHelper.Foreach<EntityComponentAttribute>((attribute, type) =>
            {
                List<Type> types;
                // The list for an entity type is created the first time a component names it; each
                // attributed type is then appended.
                if (!_items.TryGetValue(attribute.EntityType, out types))
                {
                    types = new List<Type>();
                    _items.Add(attribute.EntityType, types);
                }
                // Start adds to existing lists, so calling it twice without Stop lists each type
                // twice.
                types.Add(type);
                return true;
            });
            // Sorting runs once, after all types are collected. List.Sort is not stable, so equal
            // Order values have no fixed relative order.
            var comparer = new EntityComponentTypeComparer();
            foreach (var kvp in _items)
            {
                kvp.Value.Sort(comparer);
            }
        }

        /// <summary>
        /// 停止管理器
        /// </summary>
        public static void Stop()
        {
            _items.Clear();
        }

        /// <summary>
        /// 获取项过程
        /// </summary>
        /// <param name="entityType">实体类型</param>
        /// <returns>项</returns>
        public static List<Type> GetItem(Type entityType)
        {
            List<Type> types;
            // The stored list itself is returned, not a copy; null when no component type names
            // this entity type.
            if (_items.TryGetValue(entityType, out types))
            {
                return types;
            }
            return null;
        }

        /// <summary>
        /// 实体类组件类型比较器
        /// </summary>
        private class EntityComponentTypeComparer : IComparer<Type>
        {
            /// <summary>
            /// 比较过程
            /// </summary>
            /// <param name="x">项1</param>
            /// <param name="y">项2</param>
            /// <returns>比较结果</returns>
            public int Compare(Type x, Type y)
            {
                var attributeX = Attribute.GetCustomAttribute(x, typeof(EntityComponentAttribute), true) as EntityComponentAttribute;
                var attributeY = Attribute.GetCustomAttribute(y, typeof(EntityComponentAttribute), true) as EntityComponentAttribute;
                // The subtraction gives a negative result when x has the smaller Order; for
                // example, Order -1 against Order 2 gives -3, so the -1 type comes first.
                return attributeX.Order - attributeY.Order;
            }
        }

        /// <summary>
        /// 项集合
        /// </summary>
        private static readonly Dictionary<Type, List<Type>> _items = new Dictionary<Type, List<Type>>();
    }
}
