/*
 * Poolable base entity for a line-grid cell that checks linking to another cell; subclasses supply
 * StartRun.
 */
using Common;
using Models.Interface;

namespace Models
{
    [Entity]
    [Common.Poolable]
    public abstract class BaseLineCellEntity : Common.Entity<BaseLineCellEntity, LineCellDefine>
    {
        public Models.Interface.ILineCell LineCellData { get; protected set; }
        
        /// <summary>
        /// Returns 0 if linking is allowed, else a nonzero code; choosability is checked before
        /// pairing.
        /// </summary>
        public virtual int CanConnectWith(BaseLineCellEntity targetEntity)
        {
            if (!LineCellData.Choosable)
            {
                return 15013;
            }
            if (!LinkChecker.IsPair(LineCellData, targetEntity.LineCellData))
            {
                return 15014;
            }
            return 0;
        }

        public abstract void StartRun();
    }
}
