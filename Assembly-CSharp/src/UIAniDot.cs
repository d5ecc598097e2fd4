/*
 * Reveals the images one at a time, one more every m_Interval seconds, then hides them all and
 * starts over. OnEnable resets the cycle with every image hidden.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIAniDot : MonoBehaviour {
    public Image[] m_Images;
    public float m_Interval;
    private float m_Delta;
    private int m_Index;
    void Start()
    {

    }
    void OnEnable()
    {
        for (int i = 0; i < m_Images.Length; i++ )
        {
            m_Images[i].gameObject.SetActive(false);
        }
        m_Delta = 0;
        m_Index = 0;
    }
    void Update()
    {
        m_Delta += Time.deltaTime;
        if (m_Delta < m_Interval)
        {
            for (int i = 0; i <= m_Index; i++)
            {
                m_Images[i].gameObject.SetActive(true);
            }
            return;
        }
        // No image changes on the frame the interval elapses. The next frame shows images 0
        // through the new index.
        m_Delta = 0;
        m_Index++;
        if (m_Index > (m_Images.Length - 1))
        {
            m_Index = 0;
            for (int i = 0; i < m_Images.Length; i++)
            {
                m_Images[i].gameObject.SetActive(false);
            }
        }
    }
}
