using System;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The fight chat's list of ready phrases: a click on one (OnClickPhrase, its buttons) chooses it.
/// </summary>
public class ChatPhrasesSelector : MonoBehaviour
{
    public event Action<string> OnChatPhrasesChosen;

    [SerializeField]
    private Text[] phrases;

    public void Init()
    {
    }

    public void UnInit()
    {
    }

    public void OnClickPhrase(int index)
    {
        this.OnChatPhrasesChosen?.Invoke(this.phrases[index].text);
    }
}
