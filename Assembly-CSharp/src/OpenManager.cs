/*
 * Stores, per user and view name, the server time a view was last opened, and reports whether that
 * time is less than one whole day before now.
 */
using Common;
using DG.Tweening;
using System;
using UnityEngine;

public class OpenManager : MonoBehaviour
{
    public static bool HasOpened(int UserId, string uiname)
    {
        DateTime latestOpen = UnixTimestamp.ToLocalDateTime(Convert.ToInt64(PlayerPrefs.GetFloat(UserId + uiname)));
        // Days counts whole days, so a 23-hour gap gives 0 (true) and a 25-hour gap gives 1
        // (false).
        if (UnixTimestamp.ToLocalDateTime(ServerTimestamp.Instance.Now).Subtract(latestOpen).Days == 0)
            return true;
        else
            return false;
    }
    public static void ReportViewOpen(int UserId, string uiname)
    {
        PlayerPrefs.SetFloat(UserId + uiname, ServerTimestamp.Instance.Now);
    }


}
