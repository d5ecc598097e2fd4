/*
 * Achievement page that lists parent achievements, filtered by three toggles, and counts obtained
 * child achievements. Enabling the page recounts, switches the default toggle on and lists every
 * parent. Disabling it turns off every toggle in the default toggle's group. Each handler acts
 * only when its toggle is switched on, so the toggle that turns off does not refresh a second
 * time.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityEngine.U2D;
using DG.Tweening;
using Common;
using Models;

public class UIAchivPage : MonoBehaviour
{
    public GameObject m_ItemRoot;
    public Toggle m_DefaultToggle;
    public Text  m_labCount;
    public enum ArchievFilterType
    {
        aftAll,
        aftDoing,
        aftDone,
    }

    /// <summary>
    /// Counts child achievements only: total is every Child record and num the obtained ones; for
    /// example, 12 of 40 shows 12/40.
    /// </summary>
    public void RefreshCount()
    {
        var rules = Common.Singleton<AppCore.PlayerManager>.Instance.MyPlayer.AchievementRecords;
        int num = 0;
        int total = 0;
        foreach (var item in rules)
        {
            if (item.Value.Define.Type == AchievementType.Child)
            {
                total ++;
                if(item.Value.IsObtained)
                {
                    num ++;
                }
            }
        }
        m_labCount.text = string.Format("{0}/{1}", num.ToString(), total.ToString());
    }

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

    /// <summary>
    /// Rebuilds the list: frees all current rows to the pool, keeps the Parent records that match
    /// the filter, sorts them by Order and allocates one UIAchivItem under m_ItemRoot for each.
    /// </summary>
    public void Refresh(ArchievFilterType AFT)
    {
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
                    case ArchievFilterType.aftDoing:
                        {
                            // The continue skips to the next record of the foreach, leaving
                            // obtained parents out of the Doing list.
                            if (item.Value.IsObtained == true)
                            {
                                continue;
                            }
                            list.Add(item.Value);
                        }
                        break;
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

        // Ascending Order; records with equal Order have no fixed relative order.
        list.Sort((x, y) =>
        {
            return x.Define.Order.CompareTo(y.Define.Order);
        });

        for (int i = 0; i < list.Count; ++i)
        {
            var _achItem = AppCore.Common.GameObjectPool.Allocate(UIAchivItem.RES_NAME, null, true).GetComponent<UIAchivItem>();
            _achItem.gameObject.SetActive(true);
            _achItem.Refresh(list[i].Define);
            _achItem.transform.SetParent(m_ItemRoot.transform);
            // Reset after parenting, since a pooled row may keep a scale or position from its last
            // use.
            _achItem.transform.localScale = Vector3.one;
            _achItem.transform.localPosition = Vector3.zero;
        }
        ListPool<AchievementRecord>.Instance.Return(list);
    }

    private void OnEnable()
    {
        RefreshCount();
        // Refresh below runs whether or not the toggle was already on.
        m_DefaultToggle.isOn = true;
        Refresh(ArchievFilterType.aftAll);
    }

    private void OnDisable()
    {
        // Every child of the group's transform must carry a Toggle; all of them are switched off.
        for (int i = 0; i < m_DefaultToggle.group.transform.childCount; i++)
        {
            m_DefaultToggle.group.transform.GetChild(i).GetComponent<Toggle>().isOn = false;           
        }
    }
}
