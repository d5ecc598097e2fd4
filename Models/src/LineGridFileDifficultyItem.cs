namespace Models
{
    /// <summary>
    /// Holds one integer value for each of the three difficulty levels.
    /// </summary>
    public class LineGridFileDifficultyItem
    {
        /// <summary>
        /// 简单难度
        /// </summary>
        public int Easy { get; set; }
        /// <summary>
        /// 一般难度
        /// </summary>
        public int Middling { get; set; }
        /// <summary>
        /// 困难难度
        /// </summary>
        public int Hard { get; set; }
    }
}
