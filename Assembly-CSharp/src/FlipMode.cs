/// <summary>
/// RightToLeft is 0, so an unset FlipMode value means right to left.
/// </summary>
public enum FlipMode
{
    RightToLeft = 0,//从右到左
    LeftToRight = 1,//从左到右
}
