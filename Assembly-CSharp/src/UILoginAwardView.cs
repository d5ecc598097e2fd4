/*
 * A login award view for the DailyLogin mission. Its open and close overrides pass straight to
 * UIBaseView, and its click and award callbacks change nothing, so the view only displays its
 * prefab content.
 */
using UnityEngine;
using UnityEngine.UI;

using Common;

using AppCore;
using AppCore.Controllers;

using Models;

public class UILoginAwardView : UIBaseView
{
	public const string VIEW_NAME = "UILoginAwardView";

	[SerializeField]
	private Button m_buttom = null;

	[SerializeField]
	private Text m_label = null;

	private const string MissionName = "DailyLogin";

	protected override void DoOpenStart()
	{
		base.DoOpenStart();
	}

	protected override void DoCloseComplete()
	{
		base.DoCloseComplete();
	}

	/// <summary>
	/// The signature matches a PlayerController award callback that carries an error code and a
	/// mission name.
	/// </summary>
	private void OnTakeMissionAward(PlayerController controller, int errorCode, string missionName)
	{
	}

	public void OnClickTakeAward()
	{
	}
}
