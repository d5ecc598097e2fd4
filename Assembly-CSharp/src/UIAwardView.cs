/*
 * A popup that shows rewards in a fixed set of item slots under a title. Each static overload
 * opens the view by name, builds a pooled list, fills the slots, returns the list and plays the
 * sound unless the title is the preview title. The list-of-names overload merges awards that share
 * a Type and ItemName, and the array overload feeds into it.
 */
using System.Collections.Generic;
using AppCore;
using Common;
using Models;
using UnityEngine;
using UnityEngine.U2D;
using UnityEngine.UI;

public class UIAwardView : UIBaseView
{
    public const string VIEW_NAME = "UIAwardView";

    public SpriteAtlas m_SA;

    public GameObject[] m_Items;

    public AudioSource m_AS;

    public Text m_labTitle;

    public static void ShowAwardView(BoxAwardDefine BAD, string Title)
    {
        var view = UIViewManager.ShowView(VIEW_NAME) as UIAwardView;
        var Awards = ListPool<BoxAwardDefine>.Instance.Rent();
        Awards.Add(BAD);
        view.Refresh(Awards, Title);
        // Returning the list right away is fine because Refresh copies values into the slots and
        // keeps no reference.
        ListPool<BoxAwardDefine>.Instance.Return(Awards);

        PlaySound(Title, view);
    }

    public static void ShowAwardView(string Award, string Title)
    {
        var view = UIViewManager.ShowView(VIEW_NAME) as UIAwardView;
        var Awards = ListPool<SAwardItem>.Instance.Rent();
        var Define = Singleton<DefineManager>.Instance.GetDefine<AwardDefine>(Award);
        // The struct local must have both fields assigned before it is added to the list.
        SAwardItem Item;
        Item.m_Define = Define;
        Item.m_Count = Define.Amount;
        Awards.Add(Item);
        view.Refresh(Awards, Title);
        Awards.Clear();
        ListPool<SAwardItem>.Instance.Return(Awards);

        PlaySound(Title, view);
    }

    public static void ShowAwardView(List<string> Awards, string Title)
    {
        var AwardValues = ListPool<SAwardItem>.Instance.Rent();

        for (int i = 0; i < Awards.Count; i++)
        {
            var Define = Singleton<DefineManager>.Instance.GetDefine<AwardDefine>(Awards[i]);
            // A single unknown name logs an error and the popup is never shown.
            if (Define == null)
            {
                Debug.LogError("ShowAwardView Award Define is null:" + Awards[i]);
                return;
            }

            bool bExist = false;

            // Merges by Type and ItemName: A (Amount 10), B (Amount 5) of the same item and C give
            // two slots, 15 and C's amount.
            for (int index = 0; index < AwardValues.Count; index++)
            {
                var item = AwardValues[index];
                if (item.m_Define.Type == Define.Type && item.m_Define.ItemName == Define.ItemName)
                {
                    bExist = true;
                    item.m_Count += Define.Amount;
                    // SAwardItem is a struct, so the changed copy must be written back or the
                    // added amount is lost.
                    AwardValues[index] = item;
                    break;
                }
            }

            if (!bExist)
            {
                SAwardItem Item;
                Item.m_Define = Define;
                Item.m_Count = Define.Amount;
                AwardValues.Add(Item);
            }
        }

        var view = UIViewManager.ShowView(VIEW_NAME) as UIAwardView;
        view.Refresh(AwardValues, Title);
        AwardValues.Clear();
        ListPool<SAwardItem>.Instance.Return(AwardValues);

        PlaySound(Title, view);
    }

    public static void ShowAwardView(string[] Awards, string Title)
    {
        var Items = ListPool<string>.Instance.Rent();
        // Copies the array into a pooled list so that the merging overload can be reused.
        for (int i = 0; i < Awards.Length; i++)
        {
            Items.Add(Awards[i]);
        }
        ShowAwardView(Items, Title);
        ListPool<string>.Instance.Return(Items);
    }

    static public void PlaySound(string Title, UIAwardView view)
    {
        // Any title other than the preview title plays the sound.
        if (Title != Language.AwardPreview)
        {
            view.m_AS.Play();
        }
    }

    private struct SAwardItem
    {
        public AwardDefine m_Define;
        public int m_Count;
    }

    public void Refresh(List<BoxAwardDefine> Awards, string Title)
    {
        m_labTitle.text = Title;
        // Slots beyond the award count are hidden, and awards beyond the number of slots are not
        // shown.
        for (int i = 0; i < m_Items.Length; i++)
        {
            GameObject item = m_Items[i];
            if (i < Awards.Count)
            {
                item.GetComponent<UIAwardItem>().Refresh(Awards[i]);
                Misc.SetActive(item.gameObject, true);
            }
            else
            {
                Misc.SetActive(item.gameObject, false);
            }
        }
    }

    private void Refresh(List<SAwardItem> Awards, string Title)
    {
        m_labTitle.text = Title;
        for (int i = 0; i < m_Items.Length; i++)
        {
            GameObject item = m_Items[i];
            if (i < Awards.Count)
            {
                item.GetComponent<UIAwardItem>().Refresh(Awards[i].m_Define, Awards[i].m_Count);
                Misc.SetActive(item.gameObject, true);
            }
            else
            {
                Misc.SetActive(item.gameObject, false);
            }
        }
    }
}
