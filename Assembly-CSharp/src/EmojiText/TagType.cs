/*
 * Defines the kinds of tag that emoji text can carry, numbered from 1.
 */
namespace EmojiText
{
    public enum TagType
    {
        icon = 1,
        emoji = 2,
        button = 3,
        hyperlink = 4,
    }
}
