/*
 * Three disguise categories; LineCellFace is zero, so it is the default value.
 */
namespace Models
{
    public enum DisguiseType
    {
        LineCellFace,
        Role,
        Fashion
    }
}
