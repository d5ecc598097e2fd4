namespace Models
{
    /// <summary>
    /// The paid price of drawing one package, from PropsPackageDrawings.json, which maps each
    /// PropsPackageType to one of these. Help is the text shown by the package's help button.
    /// </summary>
    public class PropsPackageDrawing
    {
        public CurrencyType CurrencyType { get; set; }
        public int Price { get; set; }
        public string Help { get; set; }
    }
}
