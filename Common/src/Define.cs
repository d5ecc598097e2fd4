namespace Common
{
    /// <summary>
    /// Base of every define loaded by DefineManager. Name is set from the configuration key, and
    /// EntityType names the [Entity] class that the define creates.
    /// </summary>
    public class Define
    {
        public string Name { get; set; }
        public string DisplayName { get; set; }
        public string Description { get; set; }
        public string EntityType { get; set; }
        public string EntityPrefab { get; set; }

        /// <summary>
        /// Text fields start empty rather than null, so a define that omits them still gives
        /// usable strings and an EntityType that DefineManager can look up.
        /// </summary>
        public Define()
        {
            Name = string.Empty;
            DisplayName = string.Empty;
            Description = string.Empty;
            EntityType = string.Empty;
            EntityPrefab = string.Empty;
        }
    }
}
