/*
 * Two values with Female at zero, so an unset Sex reads Female.
 */
namespace Models
{
    public enum Sex
    {
        Female,
        Male
    }
}
