using Common;

namespace Models
{
    /// <summary>
    /// A fragment of a props card; ComposedCard names the PropsCardDefine it counts towards.
    /// </summary>
    [Define("PropsCardFragmentDefines.json")]
    public class PropsCardFragmentDefine : Define
    {
        public string ComposedCard { get; set; }
        public string Icon { get; set; }
    }
}
