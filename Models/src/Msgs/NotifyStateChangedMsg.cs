/*
 * Notification of a switch to the state with id StateId, with its remaining time; the time unit is
 * not stated.
 */
using MessagePack;
using Network;

namespace Models.Msgs
{
    [NetMessage((ushort)MessageNumber.G2C_NotifyStateChanged)]
    [MessagePackObject()]
    public struct NotifyStateChangedMsg
    {
        [Key(0)]
        public int StateId;

        [Key(1)]
        public long RemainingTime;
    }
}
