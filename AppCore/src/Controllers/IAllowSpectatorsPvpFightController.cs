/*
 * Exposes whether a spectated PvP fight has completed and its latest settlement message.
 */
using Models.Msgs;

namespace AppCore.Controllers
{
    public interface IAllowSpectatorsPvpFightController
    {
        bool CompletedBattle { get; }
        INotifyFightSettleMsg LatestFightSettleMsg { get; }
    }
}
