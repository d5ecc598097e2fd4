/// <summary>
/// One goods row of UIBuyPvePassivePropsView: name, price and the buy button of UIGoodPreviewBase.
/// </summary>
public class PassiveSkillPropsGoodsItem : UIGoodPreviewBase
{
}
