/*
 * Packs share details into a text code and reads one back. ShareCode is serialized with
 * MessagePack, Base64-encoded and URL-encoded, and FromString reverses those steps, accepting the
 * result only if Sign equals DefaultSign. ShareManager builds share URLs from a fresh code and, in
 * Start, tries to read a code from the system clipboard into Code.
 */
using System.Web;
using MessagePack;
using UnityEngine;
using Common;
using Models;

namespace AppCore
{
    [MessagePackObject]
    public class ShareCode
    {
        public const string DefaultSign = "853329";

        /// <summary>
        /// Key indices fix each field's position in the serialized array; renumbering them stops
        /// codes made earlier from decoding.
        /// </summary>
        [Key(0)]
        public string Sign { get; set; }
        [Key(1)]
        public long Timestamp { get; set; }
        [Key(2)]
        public ShareType Type { get; set; }
        [Key(3)]
        public int SharerId { get; set; }
        [Key(4)]
        public long RoomId { get; set; }
 
        public bool CheckSign()
        {
            return Sign == DefaultSign;
        }

        public override string ToString()
        {
            byte[] bytes = MessagePackSerializer.Serialize(this);
            return HttpUtility.UrlEncode(System.Convert.ToBase64String(bytes));
        }

        /// <summary>
        /// Any exception from URL, Base64 or MessagePack decoding yields false with code null; a
        /// sign mismatch also yields false but leaves code holding the decoded object.
        /// </summary>
        public static bool FromString(string str, out ShareCode code)
        {
            try
            {
                byte[] bytes = System.Convert.FromBase64String(HttpUtility.UrlDecode(str));
                code = MessagePackSerializer.Deserialize<ShareCode>(bytes);
                if (code.CheckSign())
                    return true;
                return false;
            }
            catch
            {
                code = null;
                return false;
            }
        }
    }

    public class ShareManager : Singleton<ShareManager>
    {
        public ShareCode Code { get; private set; }

        public void Start()
        {
            // Code is set only when the whole clipboard text decodes as a code with the expected
            // Sign; otherwise it keeps its previous value.
            if (!string.IsNullOrEmpty(GUIUtility.systemCopyBuffer))
            {
                if (ShareCode.FromString(GUIUtility.systemCopyBuffer, out var code))
                {
                    Code = code;
                }
            }
        }

        public void Stop()
        {
        }

        public string MakeShareUrl(ShareType type)
        {
            var code = new ShareCode
            {
                Sign = ShareCode.DefaultSign,
                Timestamp = UnixTimestamp.Now,
                Type = type,
                SharerId = PlayerManager.MyUserId,
                RoomId = 0L,
            };
            // RoomId stays 0 unless a JoinRoom share is made while RoomManager has a current room.
            if(type == ShareType.JoinRoom)
            {
                var room = RoomManager.Instance.Room;
                if (room != null)
                {
                    code.RoomId = room.Id;
                }
            }

            // string.Format calls ShareCode.ToString, so the encoded code is inserted at the
            // format placeholder of the configured ShareUrl.
            return string.Format(LiveController.Instance.ClientConfig.ShareUrl, code);
        }
    }
}
