namespace Models
{
    /// <summary>
    /// One entry of PropsCardSlotUnlockConditions.json, indexed by card slot: the score and
    /// division exp that unlock the slot, or a VIP level when VipLevel is 0 or more (-1 for
    /// none).
    /// </summary>
    public class PropsCardSlotUnlockCondition
    {
        public int Score { get; set; }
        public int DivisionExp { get; set; }
        public int VipLevel { get; set; }
    }
}
