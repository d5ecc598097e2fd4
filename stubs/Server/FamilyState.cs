// Stand-in for the game's servers: the families the family handlers answer from.
using System.Collections.Generic;
using Models;

namespace Server
{
    /// <summary>
    /// Error codes of the family handlers (beside ServerErrorCode's).
    /// </summary>
    public static class FamilyErrorCode
    {
        /// <summary>Create, join or accept an invite while already in a family.</summary>
        public const int AlreadyInFamily = 120;
        public const int NotInFamily = 121;
        public const int FamilyNotFound = 122;
        /// <summary>A manager's request from a member who is not the owner.</summary>
        public const int NotFamilyOwner = 123;
        public const int FamilyFull = 124;
        /// <summary>No such join request, member or invitation.</summary>
        public const int NoSuchEntry = 125;
        /// <summary>Too many join requests or invitations waiting (Misc.MaxFamilyJoinRequestCount / MaxFamilyJoinInviteCount).</summary>
        public const int TooManyWaiting = 126;
    }

    /// <summary>
    /// Families by id; a player's family is Player.FamilyId (0: none). Used under the host's lock.
    /// </summary>
    public class FamilyState
    {
        private long _nextFamilyId = 1;
        private long _nextLogId = 1;

        public Dictionary<long, Family> Families { get; } = new Dictionary<long, Family>();

        public long NewFamilyId() => _nextFamilyId++;

        public long NewLogId() => _nextLogId++;

        public Family Find(long familyId) => familyId != 0 && Families.TryGetValue(familyId, out var family) ? family : null;
    }
}
