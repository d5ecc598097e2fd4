/*
 * Writes the local player's numeric user id into a label once, at Start.
 */
using UnityEngine;
using UnityEngine.UI;

using AppCore;
using AppCore.Controllers;
using Common;

public class MyUserId : MonoBehaviour
{

    public Text m_labText;

    // Use this for initialization
    void Start()
    {
        m_labText.text = Singleton<PlayerManager>.Instance.MyPlayer.UserId.ToString();
    }
}
