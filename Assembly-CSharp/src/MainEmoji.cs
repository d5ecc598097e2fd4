/*
 * Fills the attached EmojiText with sample inline-tag markup on start. Whenever the input field
 * changes or ends an edit, it logs the caret position and then sets the caret to 100.
 */
using EmojiText;
using UnityEngine;
using UnityEngine.UI;

public class MainEmoji : MonoBehaviour
{
    public InputField m_edit;

    // Use this for initialization
    void Start()
    {
        var EM = GetComponent<EmojiText.EmojiText>();
        EM.text = "本组件支持图片：<t=1,90001>，表情：<t=2,2>，按钮：<t=3,1>.本组件支持图片：<t=1,90001>，表情：<t=2,2>，按钮：<t=3,1>.";
    }

    // Update is called once per frame
    void Update()
    {

    }

    public void OnChange(string S)
    {
        Debug.Log("m_edit.OnChange:" + m_edit.caretPosition);
        m_edit.caretPosition = 100;
    }
    public void OnEnd(string S)
    {
        Debug.Log("m_edit.OnEnd:" + m_edit.caretPosition);
        m_edit.caretPosition = 100;
    }
}
