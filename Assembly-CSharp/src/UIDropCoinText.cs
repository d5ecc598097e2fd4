/*
 * Counts a label upward from a start value to an end value while an animation and a sound play. It
 * then restores the label's position and full alpha and stops both.
 */
using UnityEngine;

public class UIDropCoinText : MonoBehaviour 
{
    public UnityEngine.UI.Text m_labText;
    public int m_BeginValue;
    public int m_EndValue;
    public float m_Current;
    public Animation m_Ani;
    public AudioSource m_Audio;
    private Vector3 m_SrcPos;
    private float Step;
    

    public void Play(int BeginValue , int EndValue , float Duration)
    {
        m_BeginValue = BeginValue;
        m_Current = BeginValue;
        m_EndValue = EndValue;
        m_Ani.Play();
        m_SrcPos = m_labText.GetComponent<RectTransform>().anchoredPosition;
        m_Audio.Play();
        // Example: counting 0 to 100 with Duration 2 and a 0.5 s clip gives tt = 4 and Step = 25.
        // Four OnEnd calls reach 100, and the fifth call finishes the count.
        float tt = Duration / m_Ani.clip.length;
        Step = (EndValue - BeginValue) / tt;
    }

    public void OnEnd()
    {
        if (m_Current < m_EndValue)
        {
            m_Current += Step;
            m_labText.text = ((int)m_Current).ToString();
        }
        else
        {
            m_Current = m_EndValue;
            m_labText.text = ((int)m_Current).ToString();
            m_labText.GetComponent<RectTransform>().anchoredPosition = m_SrcPos;
            m_labText.color = new Color(m_labText.color.r, m_labText.color.g, m_labText.color.b , 1.0f);
            m_Ani.Stop();
            m_Audio.Stop();
        }
    }
}
