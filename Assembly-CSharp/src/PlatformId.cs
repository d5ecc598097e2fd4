/// <summary>
/// Lists integer platform ids as constants, each distinct, running from Default at 0 through
/// Internal_En at 9.
/// </summary>
public static class PlatformId
{
    public const int Default = 0;

    public const int QQGameHall = 1;

    public const int Press = 2;

    public const int Test = 3;

    public const int Internal = 4;

    public const int MyApp = 5;

    public const int TouTiao = 6;

    public const int GuangDianTong = 7;
    public const int TouTiao2 = 8;
    public const int Internal_En = 9;
}
