/*
 * Defines the MessagePack-serialized chat message and its sender profile, which is filled from a
 * Player before sending.
 */
using MessagePack;

namespace Models
{
    [MessagePackObject()]
    public class ChatContact
    {
        /// <summary>
        /// The Key indices set each field's position in the serialized array, so changing them
        /// breaks data from the other side.
        /// </summary>
        [Key(0)]
        public int UserId { get; set; }

        [Key(1)]
        public string NickName { get; set; }

        [Key(2)]
        public string HeadIcon { get; set; }

        [Key(3)]
        public string HeadFrame { get; set; }

        [Key(4)]
        public Sex Sex { get; set; }

        [Key(5)]
        public FamilyIdentity Identity { get; set; }

        /// <summary>
        /// Copies five profile fields from the player; Identity is not touched and keeps whatever
        /// value it had.
        /// </summary>
        public void CopyFrom(Player player)
        {
            UserId = player.UserId;
            NickName = player.NickName;
            HeadIcon = player.HeadIcon;
            HeadFrame = player.HeadFrame;
            Sex = player.Sex;
        }
    }

    [MessagePackObject()]
    public class ChatMessage
    {
        [Key(0)]
        public ChatType ChatType { get; set; }

        [Key(1)]
        public ChatContact Sender { get; set; }

        [Key(2)]
        public string Content { get; set; }

        /// <summary>
        /// Creating Sender here means a new message can be filled through Sender.CopyFrom without a
        /// null check.
        /// </summary>
        public ChatMessage()
        {
            Sender = new ChatContact();
        }
    }
}
