using System.Collections.Generic;
using Common;

namespace Models
{
    public static class PropsCardDrawChecker
    {
        /// <summary>
        /// Checks whether the player may draw one package of the type. A chase package is free
        /// while the player has free draws and is out of the free-draw cooldown; otherwise the
        /// package's price in PropsPackageDrawings.json must be affordable, and goldNotEnough tells
        /// that it is not. Returns ErrorCode.Success when the draw is allowed; a type without a
        /// row in the file throws.
        /// </summary>
        public static int Check(PropsPackageType type, Player player, out bool goldNotEnough)
        {
            goldNotEnough = false;
            if (type == PropsPackageType.Chase && player.ChaseFreeDrawTimes > 0 && !player.InChaseFreeDrawCd)
            {
                return ErrorCode.Success;
            }

            // Read as the same dictionary type as PropsCardManager reads it, because the config
            // manager keeps one object per file.
            var drawing = Singleton<ConfigManager>.Instance.Get<Dictionary<PropsPackageType, PropsPackageDrawing>>("PropsPackageDrawings.json")[type];
            var errorCode = PlayerCurrencyHelperImpl.CheckCurrencyEnough(player, drawing.CurrencyType, drawing.Price);
            goldNotEnough = errorCode != ErrorCode.Success;
            return errorCode;
        }
    }
}
