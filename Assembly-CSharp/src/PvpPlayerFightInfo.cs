/*
 * Displays one PVP player's nickname and sex icon, then polls every frame to show their maximum
 * combo and the destroyable cells left on their grid. Call SetFightContext first, because Update
 * writes nothing before it.
 */
using AppCore;
using Common;
using Models;
using Models.Interface;
using UnityEngine;
using UnityEngine.UI;

public class PvpPlayerFightInfo : MonoBehaviour
{
    [SerializeField] PlayerSexIcon _playerSex;
    [SerializeField] Text _nickname;
    [SerializeField] Text _combo;
    [SerializeField] Text _remainCount;
    
    ILineGrid _grid;
    PVPFightContext _fightContext;

    public void SetFightContext(PVPFightContext pvpFightContext)
    {
        _fightContext = pvpFightContext;
        _nickname.text = pvpFightContext.Nickname;
        _playerSex.Sex = pvpFightContext.Sex;
        // If no grid is registered for this Union, _grid keeps its earlier value (null on the
        // first call), so the remaining count stops updating.
        if (Singleton<FightManager>.Instance.Controller.LineGrids.TryGetValue(pvpFightContext.Union, out var lineGrid))
        {
            _grid = lineGrid;
        }
    }
    public void Show()
    {
        gameObject.SetActive(true);
    }
    public void Hide()
    {
        gameObject.SetActive(false);
    }
    private void Update()
    {
        if (_fightContext != null)
        {
            _combo.text = _fightContext.MaxComboCount.ToString();
        }

        if (_grid != null)
        {
            _remainCount.text = _grid.DestroyableCellsCount.ToString();
        }
    }
}
