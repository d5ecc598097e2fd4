namespace Models
{
    /// <summary>
    /// Template for a mail message with an award.
    /// </summary>
    public class MailTemplate
    {
        /// <summary>
        /// 标题
        /// </summary>
        public string Title { get; set; }

        /// <summary>
        /// 内容
        /// </summary>
        public string Content { get; set; }

        /// <summary>
        /// 奖励
        /// </summary>
        public string Award { get; set; }

        /// <summary>
        /// 有效天数
        /// </summary>
        public int ValidityDays { get; set; }
    }
}
