/*
 * Hero details screen that holds inspector references for the hero list, the equipment group, and
 * the hero showcase image with its tween controller and description. It also holds two groups of
 * attribute labels (values with equipment worn, and base values), the hero-type icon and a
 * chosen-fight-hero button. Its own code adds only lifecycle overrides that defer to UIBaseView
 * and a close handler; no label is filled in here.
 */
using UnityEngine;
using UnityEngine.UI;
using AppCore;
using Models;

using Common;

public class UIHeroView : UIBaseView
{
    public static string VIEW_NAME = "UIHeroView";
    public static string SPRITE_ATLAS_SHOW_NAME = "SpriteAtlas/HeroShow";

    public GameObject m_HeroList;
    public GameObject m_EquipGroup;

    public UITweenedCtrler m_HeroShowTweenCtrler;
    public Image m_imgHeroShow;
    public Text m_labHeroDescript;

    [Header("装备穿戴后属性：")]
    [SerializeField]
    private Text _labHP;
    [SerializeField]
    private Text _labStrength;
    [SerializeField]
    private Text _labConstitution;
    [SerializeField]
    private Text _labDexterous;
    [SerializeField]
    private Text _labIntelligence;
    [SerializeField]
    private Text _labWisdom;
    [SerializeField]
    private Text _labCharm;
    [SerializeField]
    private Text _labStandardArmor;
    [SerializeField]
    private Text _labFlatFootedArmor;
    [SerializeField]
    private Text _labTouchArmor;
    [SerializeField]
    private Text _labWalkRate;
    [SerializeField]
    private Text _labCriticalMultiplier;


    [Header("基础属性：")]
    [SerializeField]
    private Text _labBaseStrength;
    [SerializeField]
    private Text _labBaseConstitution;
    [SerializeField]
    private Text _labBaseDexterous;
    [SerializeField]
    private Text _labBaseIntelligence;
    [SerializeField]
    private Text _labBaseWisdom;
    [SerializeField]
    private Text _labBaseCharm;


    [Space()]
    [Header("英雄类型")]

    public Image _imgHeroType;
    [SerializeField]
    private Button _chosenFightHeroBtn;

    /// <summary>
    /// These overrides only call the base, so opening and closing behave as in UIBaseView. Any new
    /// setup or cleanup belongs in them.
    /// </summary>
    protected override void DoOpenStart()
    {
        base.DoOpenStart();
    }

    protected override void DoCloseStart()
    {
        base.DoCloseStart();
    }

    protected override void DoCloseComplete()
    {
        base.DoCloseComplete();
    }

	public void OnClickClose()
	{
		Close();
	}
}
