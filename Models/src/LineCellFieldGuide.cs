/*
 * Groups plain string settings for showing a line cell: title, description, sprite atlas, icon and
 * video names.
 */
namespace Models
{
    public class LineCellFieldGuide
    {
        // 标题/昵称
        public string DisplayName { get; set; }

        // 描述
        public string Description { get; set; }

        // 图集
        public string SpriteAtlas { get; set; }

        // 图片名
        public string Icon { get; set; }

        // 视频名
        public string Video { get; set; }
    }
}
