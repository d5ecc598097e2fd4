/*
 * Six drop kinds; Coin, not an undefined marker, is the zero default.
 */
namespace Models
{
    public enum DropType
    {
        Coin,
        Diamond,
        Props,
        PropsCard,
        PropsCardFragment,
        ChapterElement
    }
}
