using System;
using Common;

namespace Models
{
    /// <summary>
    /// Records are loaded from the named JSON file; property names must match that file's keys.
    /// </summary>
    [Define("DisguiseDefines.json")]
    public class DisguiseDefine : Define
    {
        /// <summary>
        /// 获得说明
        /// </summary>
        public string ObtainingDescription { get; set; }
        /// <summary>
        /// 品质
        /// </summary>
        public DisguiseQuality Quality { get; set; }
        /// <summary>
        /// 类型
        /// </summary>
        public DisguiseType Type { get; set; }
        /// <summary>
        /// 顺位
        /// </summary>
        public int Order { get; set; }
        /// <summary>
        /// v等级限制
        /// </summary>
        public int VipLevel { get; set; }
        /// <summary>
        /// 图标
        /// </summary>
        public string Icon { get; set; }
        /// <summary>
        /// 画像
        /// </summary>
        public string Image { get; set; }
        /// <summary>
        /// 半身
        /// </summary>
        public string HalfImage { get; set; }
        /// <summary>
        /// 图集
        /// </summary>
        public string SpriteAtlas { get; set; }
        /// <summary>
        /// 关卡图集
        /// </summary>
        public string CellSpriteAtlas { get; set; }
        /// <summary>
        /// 默认时装
        /// </summary>
        public string DefaultFashion { get; set; }

        /// <summary>
        /// Resolved through DefineManager on every read, not cached; the result depends on what
        /// GetDefine returns for an unknown or null key.
        /// </summary>
        public DisguiseDefine DefaultFashionDefine
        {
            get { return DefineManager.Instance.GetDefine<DisguiseDefine>(DefaultFashion); }
        }

        /// <summary>
        /// 角色
        /// </summary>
        public string Role { get; set; }

        /// <summary>
        /// Same lookup pattern as DefaultFashionDefine, keyed by Role.
        /// </summary>
        public DisguiseDefine RoleDefine
        {
            get { return DefineManager.Instance.GetDefine<DisguiseDefine>(Role); }
        }

        /// <summary>
        /// 道具
        /// </summary>
        public string Goods { get; set; }

        /// <summary>
        /// Looks up a GoodsDefine, not a DisguiseDefine, by the Goods key.
        /// </summary>
        public GoodsDefine GoodsDefine
        {
            get { return DefineManager.Instance.GetDefine<GoodsDefine>(Goods); }
        }
    }
}
