// Stand-in for the game's servers: the error codes of the progress and reward handlers (mail, missions, sign-in, items, cards, boxes, VIP gifts).
namespace Server
{
    /// <summary>
    /// Error codes of ProgressHandlers.cs (their own range, beside ServerErrorCode's).
    /// </summary>
    public static class ProgressErrorCode
    {
        public const int MailNotFound = 1101;
        /// <summary>The mail has no attachment, or it was taken already.</summary>
        public const int NothingToTake = 1102;
        public const int MissionNotFound = 1103;
        /// <summary>The mission (or point award, sign-in day, accumulated award) is not reached yet.</summary>
        public const int NotFinished = 1104;
        public const int AlreadyTaken = 1105;
        public const int PropsNotFound = 1107;
        public const int PropsCannotUse = 1108;
        public const int BoxNotFound = 1109;
        /// <summary>Another box is unlocking, or this one is not locked.</summary>
        public const int BoxCannotUnlock = 1110;
        public const int NotEnoughFragments = 1111;
        public const int CardLocked = 1112;
    }
}
