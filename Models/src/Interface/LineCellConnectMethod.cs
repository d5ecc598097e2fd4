namespace Models.Interface
{
    /// <summary>
    /// This is not a flags enum: the values 0 to 4 exclude each other, and None (0) is what an
    /// unset method reads as.
    /// </summary>
    public enum LineCellConnectMethod
    {
        None = 0,
        /// <summary>
        /// 任意对象都可以连接
        /// </summary>
        Any = 1,
        /// <summary>
        /// 只有定义相同的才可以连接
        /// </summary>
        OnlyDefineName = 2,
        /// <summary>
        /// 只有卡牌相同的才可以连接
        /// </summary>
        OnlyCardDefineName = 3,
        /// <summary>
        /// 只有定义相同并且卡牌相同的才可以消除
        /// </summary>
        DefineNameAndCardDefineName = 4
    }
}
