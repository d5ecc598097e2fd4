using System;

namespace Models.Interface
{
    /// <summary>
    ///     方块状态
    /// </summary>
    [Flags]
    public enum LineCellState
    {
        /// <summary>
        /// Single bits from 1 to 256; test them with &amp; or HasFlag, never with ==, because cells
        /// hold combinations.
        /// </summary>
        Undefined = 0,

        UnInitiated = 1, // 未初始化
        Destroyed = 1 << 1, // 已经销毁了
        Destroyable = 1 << 2, // 是否可销毁
        IsBlock = 1 << 3, // 是否阻碍，阻碍的意思是不可以穿过该网格
        InProtected = 1 << 4, // 处于保护状态
        Frozen = 1 << 5, // 冰冻状态
        Moveable = 1 << 6, // 是否可以移动过
        InRebirth = 1 << 7, // 重生状态
        ConcealCard = 1 << 8, // 隐藏卡牌的定义

        /// <summary>
        /// Named combinations of the bits above: IsBlock_Destroyable is 8|4 = 12.
        /// </summary>
        IsBlock_Destroyable = IsBlock | Destroyable, // 可破坏的阻碍
        IsBlock_Destroyable_ConcealCard = IsBlock_Destroyable | ConcealCard, // 可破坏的阻碍且隐藏卡牌的定义
        /// <summary>
        /// Destroyed_Destroyable is 2|4 = 6.
        /// </summary>
        Destroyed_Destroyable = Destroyed | Destroyable, // 可被破坏的已被破坏

        /// <summary>
        /// InProtected|IsBlock|Destroyable = 16|8|4 = 28.
        /// </summary>
        Protected_IsBlock_Destroyable = InProtected | IsBlock_Destroyable // 保护中的可破坏的阻碍
    }
}
