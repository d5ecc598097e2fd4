/*
 * Minimal cell data: a settable define name and copying properties into another instance.
 */
namespace Models.Interface
{
    public interface ILineCellData
    {
        string DefineName
        {
            get;
            set;
        }
        void CopyPropertiesTo(ILineCellData dst);
    }
}
