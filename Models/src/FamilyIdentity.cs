namespace Models
{
    /// <summary>
    /// Member is 0, so a default identity is an ordinary member; the kinship roles start at 1.
    /// </summary>
    public enum FamilyIdentity
    {
        // 普通成员
        Member,
        // 母亲
        Mother,
        // 父亲
        Father,
        // 儿子
        Son,
        // 女儿
        Daughter,
        // 哥哥
        Brother,
        // 姐姐（姐姐、大姐）
        Sister,
        // 弟弟
        LittleBrother,
        // 妹妹（妹妹、小妹）
        YoungerSister,
        // 爷爷
        GrandFather,
        // 奶奶
        GrandMother,
        // 叔叔
        Uncle,
        // 阿姨
        Aunt
    }
}
