/*
 * Extends IFightContext with a PVP player's nickname, head icon, head frame, sex and division
 * experience.
 */
namespace Models.Interface
{
    public interface IPvpFightContext : IFightContext
    {
        string Nickname { get; }
        string HeadIcon { get; }
        string HeadFrame { get; }
        Sex Sex { get; }
        int DivisionExp { get; }
    }
}
