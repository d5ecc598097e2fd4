/*
 * Props mode options Have, NotHave and Rand; Have is the default.
 */
namespace Models
{
    public enum PropsModeOption
    {
        Have,
        NotHave,
        Rand
    }
}
