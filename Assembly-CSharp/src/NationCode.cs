/// <summary>
/// Holds the country calling code used when phone numbers are turned into accounts.
/// </summary>
public class NationCode
{
    public const string DefaultNationCode = "86";
}
