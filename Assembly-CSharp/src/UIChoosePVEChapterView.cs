/*
 * Shows one chapter slot for each chapter the chapter manager holds when the view opens, and hides
 * the slots left over.
 */
using Models;
using UnityEngine;

public class UIChoosePVEChapterView : UIBaseView {
	public const string VIEW_NAME = "UIChoosePVEChapterView";
	public PVEChapterItem[] m_Items;


	protected override void DoOpenStart()
	{
		base.DoOpenStart();

		for (var i = 0; i < m_Items.Length;i++)
		{
			// If there are more chapters than slots, the extra chapters get no slot.
			if (i < PVEChapterManager.Instance.Chapters.Length)
			{
				Misc.SetActive(m_Items[i].gameObject, true);
				m_Items[i].Refresh(PVEChapterManager.Instance.Chapters[i]);
			}
			else
			{
				Misc.SetActive(m_Items[i].gameObject, false);
			}
		}
	}

	public void OnClickSetup()
	{
		UIViewManager.ShowView(UISettingView.VIEW_NAME);
	}
}
