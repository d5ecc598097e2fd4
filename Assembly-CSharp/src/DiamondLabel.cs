/*
 * Keeps a Text label showing the local player's diamond count through an int observer that runs
 * only while the component is enabled.
 */
using AppCore;
using Common;
using UnityEngine;
using UnityEngine.UI;

public class DiamondLabel : MonoBehaviour
{
    [SerializeField] private IntObserver _diamond;
    [SerializeField] private Text _diamondLabel;

    private void Awake()
    {
        _diamond.Events.AddListener(diamond =>
        {
            _diamondLabel.text = diamond.ToString();
        });
    }

    public void OnClickAdd()
    {
        // The shop opens on its diamond tab only when the ShopDiamonTog switch check passes;
        // otherwise the CanNotBuyDiamondHint text is shown.
        if (SwitchButtonMask.Check(SwitchNames.ShopDiamonTog))
        {
            UIViewManager.ShowView("UIShopView", null, null, false).CustomAction("togDiamond");
        }
        else
        {
            HintUtility.ShowHint(Language.CanNotBuyDiamondHint);
        }
    }

    private void OnEnable()
    {
        _diamond.StartObserve(Singleton<AppCore.PlayerManager>.Instance.MyPlayer);
    }

    private void OnDisable()
    {
        _diamond.StopObserve();
    }
}
