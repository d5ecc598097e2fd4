/*
 * Holds one friend-search hit for MessagePack transfer, with fixed keys 0 to 3 and every property
 * marked SqlParameter.
 */
using MessagePack;
using Common;
using Network;

namespace Models
{
    [MessagePackObject]
    public class FriendSearchResult
    {
        /// <summary>
        /// The key numbers fix each field's position in the serialized data.
        /// </summary>
        [MessagePack.Key(0), SqlParameter]
        public int UserId { get; set; }

        [MessagePack.Key(1), SqlParameter]
        public string NickName { get; set; }

        [MessagePack.Key(2), SqlParameter]
        public string HeadIcon { get; set; }

        [MessagePack.Key(3), SqlParameter]
        public Sex Sex { get; set; }
    }
}
