/*
 * Restyles a Text under a Toggle to match the toggle's state. The text color always changes, while
 * the shadow color, the outline color and the localized text each change only when their flag is
 * set.
 */
using UnityEngine;
using UnityEngine.UI;

public class ToggleText : MonoBehaviour 
{
    public Color m_CheckColor;
    public Color m_UncheckColor;
    public Color m_CheckShadowColor;
    public Color m_UncheckShadowColor;
    public Color m_CheckOutlineColor;
    public Color m_UncheckOutlineColor;
    private Text m_Text;
    private Toggle m_Toggle;
    public string m_checkText;
    public string m_UncheckText;
    public bool ChangeText;
    public bool ShadowColor;
    public bool OutlineColor;
    void Start()
    {
        m_Text = GetComponent<Text>();
        // GetComponentInParent also searches this object, so the Toggle may sit on the same object
        // or on any ancestor.
        m_Toggle = GetComponentInParent<Toggle>();

        m_Toggle.onValueChanged.AddListener(OnToggleChange);
        // Runs once after subscribing, so the text matches the initial state without waiting for a
        // change.
        OnToggleChange(m_Toggle.isOn);
    }
    public void OnToggleChange(bool bValue)
    {
        if (bValue)
        {
            m_Text.color = m_CheckColor;
        }
        else
        {
            m_Text.color = m_UncheckColor;
        }

        // With the flag set, the Text's object must carry a Shadow (and, below, an Outline),
        // because GetComponent is used without a null check.
        if (ShadowColor)
        {
            if (bValue)
            {
                m_Text.GetComponent<Shadow>().effectColor = m_CheckShadowColor;
            }
            else
            {
                m_Text.GetComponent<Shadow>().effectColor = m_UncheckShadowColor;
            }
        }

        if (OutlineColor)
        {
            if (bValue)
            {
                m_Text.GetComponent<Outline>().effectColor = m_CheckOutlineColor;
            }
            else
            {
                m_Text.GetComponent<Outline>().effectColor = m_UncheckOutlineColor;
            }
        }
        if (ChangeText)
        {
            if (bValue)
            {
                m_Text.text = Language.GetText(m_checkText);
            }
            else
            {
                m_Text.text = Language.GetText(m_UncheckText);
            }
        }
    }

    void OnDestroy()
    {

    }
}
