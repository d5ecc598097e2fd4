/*
 * Holds one message board post, serialised by MessagePack under integer keys and passed to SQL
 * through the SqlParameter-marked properties. Time is kept out of MessagePack and JSON, so its
 * setter fills Timestamp, which carries the post time under key 7.
 */
using System;
using MessagePack;
using Newtonsoft.Json;
using Common;

namespace Models
{
    [MessagePackObject(false)]
    public class MessageBoardItem
    {
        /// <summary>
        /// MessagePack matches members by these key numbers, so renumbering or reusing one breaks
        /// reading data written with the old numbers.
        /// </summary>
        [SqlParameter(SqlParameterType.Simple), Key(0)]
        public long Id { get; set; }
        [SqlParameter(SqlParameterType.Simple), Key(1)]
        public int UserId { get; set; }
        [SqlParameter(SqlParameterType.Simple), Key(2)]
        public string NickName { get; set; }
        [SqlParameter(SqlParameterType.Simple), Key(3)]
        public string HeadIcon { get; set; }
        [SqlParameter(SqlParameterType.Simple), Key(4)]
        public string HeadFrame { get; set; }
        [SqlParameter(SqlParameterType.Simple), Key(5)]
        public Sex Sex { get; set; }
        [SqlParameter(SqlParameterType.Simple), Key(6)]
        public string Content { get; set; }
        /// <summary>
        /// Setting Timestamp directly, as deserialisation does, leaves Time unchanged, so on a
        /// received item Time stays at its constructor value.
        /// </summary>
        [SqlParameter(SqlParameterType.Simple), JsonIgnore, IgnoreMember]
        public DateTime Time
        {
            get
            {
                return _time;
            }
            set
            {
                // Skipping equal values avoids recomputing Timestamp; the constructor's MinValue
                // means any real first assignment updates it.
                if (_time != value)
                {
                    _time = value;
                    // Converted to UTC first so the stored timestamp does not depend on the local
                    // time zone of the DateTime supplied.
                    Timestamp = UnixTimestamp.FromDateTime(_time.ToUniversalTime());
                }
            }
        }
        private DateTime _time;
        /// <summary>
        /// Has no SqlParameter attribute, so it is filled by the Time setter or by deserialisation,
        /// not passed to SQL.
        /// </summary>
        [Key(7)]
        public long Timestamp { get; set; }
        [SqlParameter(SqlParameterType.Simple), Key(8)]
        public int LikeCount { get; set; }
        [SqlParameter(SqlParameterType.Simple), Key(9)]
        public bool HasLiked { get; set; }
        [SqlParameter(SqlParameterType.Simple), Key(10)]
        public bool IsTop { get; set; }

        public MessageBoardItem()
        {
            _time = DateTime.MinValue;
            Timestamp = 0;
        }
    }
}
