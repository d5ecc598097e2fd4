namespace Models
{
    /// <summary>
    /// Members are implicit ordinals from 0; reordering them changes every stored value.
    /// </summary>
    public enum AccountType
    {
        Default,
        Google,
        Apple,
        Facebook,
        QQ,
        WeiXin,
        /// <summary>
        /// A guest account of the platform's own system (a third-party guest).
        /// </summary>
        Sys
    }
}
