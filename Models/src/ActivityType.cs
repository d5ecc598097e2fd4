/*
 * Five activity scheduling kinds; Specified is zero, so it is the default value.
 */
namespace Models
{
    public enum ActivityType
    {
        Specified,
        AfterRegister,
        Weekly,             // ZhouQi  
        Monthly,
        Yearly
    }
}
