/*
 * Keeps a Text label showing the local player's coin count through an int observer, which observes
 * only while the component is enabled. Clicking add opens the shop on its recommended tab.
 */
using Common;
using UnityEngine;
using UnityEngine.UI;

public class CoinLabel : MonoBehaviour
{
    [SerializeField] private Text _coinLabel;

    [SerializeField] private IntObserver _coin;

    private void Awake()
    {
        _coin.Events.AddListener(coin =>
        {
            _coinLabel.text = coin.ToString();
        });
    }

    public void OnClickAdd()
    {
        var view = UIViewManager.ShowView("UIShopView", null, null, false);
        if (view != null)
        {
            view.CustomAction("togRecommend");
        }
    }

    private void OnEnable()
    {
        _coin.StartObserve(Singleton<AppCore.PlayerManager>.Instance.MyPlayer);
    }

    private void OnDisable()
    {
        _coin.StopObserve();
    }
}
