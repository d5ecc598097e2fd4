/*
 * LineCellConfig carries only a cell define name and copies it to any ILineCellData.
 * LineCellStateConfig holds a duration, card define name, score delta and think, attack interval
 * and damage values.
 */
using MessagePack;
using Models.Interface;

namespace Models
{
    public class LineCellConfig : ILineCellData
    {
        public string DefineName { get; set; }
        
        public void CopyPropertiesTo(ILineCellData dst)
        {
            dst.DefineName = DefineName;
        }
    }

    public class LineCellStateConfig
    {
        public long Duration { get; set; }
        public string CardDefineName { get; set; }
        public int DeltaScore { get; set; }
        public int ThinkInterval { get; set; }
        public int AttackInterval { get; set; }
        public int AttackDamage { get; set; }
    }
}
