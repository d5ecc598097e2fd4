/*
 * Lists parent achievements filtered by three toggles, like UIAchivPage but with no count label
 * and no toggle reset on disable. Enabling the page switches the default toggle on and lists every
 * parent. Refresh frees all rows to the pool, keeps the Parent records that match the filter,
 * sorts them by Order and allocates one UIAchivItem row for each.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityEngine.U2D;
using DG.Tweening;
using Common;
using Models;

public class UIArchievPage : MonoBehaviour
{
    public GameObject m_ItemRoot;
    public Toggle m_DefaultToggle;
    public enum ArchievFilterType
    {
        aftAll,
        aftDoing,
        aftDone,
    }

    /// <summary>
    /// Handlers act only when switched on, so the toggle that turns off causes no refresh.
    /// </summary>
    public void OnClickAll(bool bValue)
    {
        if (bValue)
        {
            Refresh(ArchievFilterType.aftAll);
        }
    }
    public void OnClickDoing(bool bValue)
    {
        if (bValue)
        {
            Refresh(ArchievFilterType.aftDoing);
        }
    }
   
    public void OnClickDone(bool bValue)
    {
        if (bValue)
        {
            Refresh(ArchievFilterType.aftDone);
        }
    }

    public void Refresh(ArchievFilterType AFT)
    {
        // Frees the first child until none remain, so the root is empty before new rows are added.
        while (m_ItemRoot.transform.childCount > 0)
        {
            AppCore.Common.GameObjectPool.Free(m_ItemRoot.transform.GetChild(0).gameObject);
        }
        var rules = Common.Singleton<AppCore.PlayerManager>.Instance.MyPlayer.AchievementRecords;
        var list = ListPool<AchievementRecord>.Instance.Rent();
        foreach (var item in rules)
        {           
            if (item.Value.Define.Type == AchievementType.Parent)
            {
                switch (AFT)
                {
                    case ArchievFilterType.aftAll:
                        {
                            list.Add(item.Value);
                        }
                        break;
                    // Doing keeps parents not yet obtained; continue moves on to the next record.
                    case ArchievFilterType.aftDoing:
                        {
                            if (item.Value.IsObtained == true)
                            {
                                continue;
                            }
                            list.Add(item.Value);
                        }
                        break;
                    // Done keeps only obtained parents, while aftAll keeps every parent.
                    case ArchievFilterType.aftDone:
                        {
                            if (item.Value.IsObtained == true)
                            {
                                list.Add(item.Value);
                            }
                        }
                        break;
                }
            }
        }

        list.Sort((x, y) => 
        {
            return x.Define.Order.CompareTo(y.Define.Order);
        });
     
        for (int i = 0; i < list.Count; ++i)
        {
            var _achItem = AppCore.Common.GameObjectPool.Allocate(UIAchivItem.RES_NAME, null, true).GetComponent<UIAchivItem>();
            _achItem.gameObject.SetActive(true);
            _achItem.Refresh(list[i].Define);
            // Reset after parenting, since a pooled row may carry an old scale or position.
            _achItem.transform.SetParent(m_ItemRoot.transform);
            _achItem.transform.localScale = Vector3.one;
            _achItem.transform.localPosition = Vector3.zero;
        }
        // The list goes back to the pool once the rows are built and must not be kept.
        ListPool<AchievementRecord>.Instance.Return(list);
    }

	private void OnEnable() 
	{
        m_DefaultToggle.isOn = true;
        Refresh(ArchievFilterType.aftAll);
    }
}
