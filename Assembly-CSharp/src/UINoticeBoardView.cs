/*
 * Lists game notices from the live client config as toggles titled with each notice, with one text
 * area for the selected notice's content. Display resets every toggle, hides those past the notice
 * count, and selects the first. The five OnTogNChange handlers each show notice N when their
 * toggle turns on.
 */
using UnityEngine;
using UnityEngine.UI;

using Common;
using AppCore;
using Models;

public class UINoticeBoardView : UIBaseView
{
	public const string VIEW_NAME = "UINoticeBoardView";
	public Text m_Text = null;
	public Toggle[] m_togPage = null;
	
	
	public override void Display()
	{
		base.Display();
		// Each toggle is switched off first. With 3 notices and 5 toggles, toggles 0 to 2 get
		// titles and 3 to 4 are hidden, and notices beyond the toggle count never get a toggle.
		for(int i = 0; i < m_togPage.Length; i++)
		{
			m_togPage[i].isOn = false;
			if (i >= Singleton<AppCore.LiveController>.Instance.ClientConfig.GameNotices.Length)
			{
				Misc.SetActive(m_togPage[i].gameObject, false);
				continue;
			}
			Misc.SetActive(m_togPage[i].gameObject, true);
			m_togPage[i].GetComponentInChildren<Text>().text = Singleton<AppCore.LiveController>.Instance.ClientConfig.GameNotices[i].Title;
		}

		// With no notices, every toggle is hidden and the text keeps whatever it held before.
		if (Singleton<AppCore.LiveController>.Instance.ClientConfig.GameNotices.Length > 0)
		{
			m_togPage[0].isOn = true;
			m_Text.text = Singleton<AppCore.LiveController>.Instance.ClientConfig.GameNotices[0].Content;
		}

	}


	/// <summary>
	/// Handlers 0 to 4 share one pattern: ignore the off event, return when notice N doesn't exist,
	/// and otherwise show its content.
	/// </summary>
	public void OnTog0Change(bool Value)
	{
		if (!Value)
		{
			return;
		}
		if (Singleton<AppCore.LiveController>.Instance.ClientConfig.GameNotices.Length <= 0)
		{
			return;
		}
		m_Text.text = Singleton<AppCore.LiveController>.Instance.ClientConfig.GameNotices[0].Content;
	}
	public void OnTog1Change(bool Value)
	{
		if (!Value)
		{
			return;
		}
		if(Singleton<AppCore.LiveController>.Instance.ClientConfig.GameNotices.Length <= 1)
		{
			return;
		}
		m_Text.text = Singleton<AppCore.LiveController>.Instance.ClientConfig.GameNotices[1].Content;
	}
	public void OnTog2Change(bool Value)
	{
		if (!Value)
		{
			return;
		}
		if (Singleton<AppCore.LiveController>.Instance.ClientConfig.GameNotices.Length <= 2)
		{
			return;
		}
		m_Text.text = Singleton<AppCore.LiveController>.Instance.ClientConfig.GameNotices[2].Content;
	}
	public void OnTog3Change(bool Value)
	{
		if (!Value)
		{
			return;
		}
		if (Singleton<AppCore.LiveController>.Instance.ClientConfig.GameNotices.Length <= 3)
		{
			return;
		}
		m_Text.text = Singleton<AppCore.LiveController>.Instance.ClientConfig.GameNotices[3].Content;
	}
	public void OnTog4Change(bool Value)
	{
		if (!Value)
		{
			return;
		}
		// Length <= 4 means there is no index 4; for example, four notices occupy indexes 0 to 3.
		if (Singleton<AppCore.LiveController>.Instance.ClientConfig.GameNotices.Length <= 4)
		{
			return;
		}
		m_Text.text = Singleton<AppCore.LiveController>.Instance.ClientConfig.GameNotices[4].Content;
	}

}
