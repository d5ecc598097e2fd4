/*
 * Each frame, writes the player's remaining anti-addiction time into a text field using a
 * localized template, and blanks the field when there is no current player or no time remains.
 */
using System;
using Common;
using AppCore;
using Models;
using AppCore.Controllers;
using UnityEngine;
using UnityEngine.UI;

public class AntiAddictionRemainingTime : MonoBehaviour
{
    public Text m_Text;

    void Start()
    {
    }

    void Update()
    {
        if (m_Text == null)
        {
            return;
        }

        // Cleared first so that an old countdown never stays on screen once the condition below
        // fails.
        m_Text.text = "";
        if (PlayerManager.Instance.MyPlayer != null && m_Text != null && AuthController.Instance.AntiAddictionRemainingTime > 0)
        {
            string text = TimeSpan.FromSeconds(AuthController.Instance.AntiAddictionRemainingTime).ToStringWithUnit(true, false);

            m_Text.text = string.Format(Language.AntiAddictionRemainingTime, text);
        }
    }
}
