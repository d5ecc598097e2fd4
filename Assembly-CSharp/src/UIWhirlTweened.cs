/*
 * Moves the element in a circle of radius m_Distance around its anchor, at m_Speed degrees per
 * second.
 */
using UnityEngine;

/// <summary>
/// 手指圆周运动效果
/// </summary>
public class UIWhirlTweened : UIBase
{
    [SerializeField]
    private float m_Distance;
    
    [SerializeField]
    private float m_Speed;

    private float m_Angle;

    public void Update()
    {
        m_Angle += m_Speed * Time.deltaTime;
        if (m_Angle >= 360)
        {
            m_Angle -= 360;
        }

        // Turns the angle into radians for Cos and Sin.
        float radian = 0.017453292f * m_Angle;
        float x = m_Distance * Mathf.Cos(radian);
        float y = m_Distance * Mathf.Sin(radian);
        rectTransform.anchoredPosition = new Vector2(x, y);
    }
}
