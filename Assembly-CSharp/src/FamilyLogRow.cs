/*
 * Shows one family log entry as a pooled list row. The generic RefreshData casts its data to
 * FamilyLog and fills the content text and a formatted time, and DoReturn detaches the row and
 * frees it to the pool.
 */
using AppCore.Common;
using Models;
using UnityEngine;
using UnityEngine.UI;

public class FamilyLogRow : MonoBehaviour, IPooledRowItem
{
    [SerializeField]
    private Text _logContent;
    [SerializeField]
    private Text _datetime;
    public GameObject GameObject => gameObject;

    public void RefreshData<T>(T data) where T : class
    {
        RefreshData(data as FamilyLog);
    }

    /// <summary>
    /// 對象池，換隱藏效果
    /// </summary>
    public void DoReturn()
    {
        transform.SetParent(null);
        GameObjectPool.Free(gameObject);
    }

    private void RefreshData(FamilyLog familyLog)
    {
        _logContent.text = familyLog.Content;
        var time = StringUtils.UnixTimeStampToDateTime(familyLog.Timestamp);    //时间戳转换
        // The format gives zero-padded fields and a 24-hour clock.
        _datetime.text = time.ToString("yyyy-MM-dd HH:mm:ss");
    }
}
