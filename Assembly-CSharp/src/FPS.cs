/*
 * Shows a frame rate computed from frames counted over wall-clock intervals of at least
 * m_UpdateShowDeltaTime seconds.
 */
using UnityEngine;
using UnityEngine.UI;

public class FPS : MonoBehaviour
{
    public Text fps;

    /// <summary>
    /// 刷新显示间隔
    /// </summary>
    public float m_UpdateShowDeltaTime = 0.6f;


    /// <summary>
    /// 上次帧率统计时间
    /// </summary>
    private float m_LastUpdateShowTime;

    /// <summary>
    /// 帧数
    /// </summary>
    private int m_FrameUpdate = 0;

    /// <summary>
    /// 帧率
    /// </summary>
    private int m_FPS = 0;

	void Update ()
	{
        m_FrameUpdate++;
        if (Time.realtimeSinceStartup - m_LastUpdateShowTime >= m_UpdateShowDeltaTime)
        {
            // The rate is truncated to whole frames, so 36 frames over 0.6 s shows 60. The first
            // interval is measured from startup.
            m_FPS = (int)(m_FrameUpdate / (Time.realtimeSinceStartup - m_LastUpdateShowTime));
            m_FrameUpdate = 0;
            m_LastUpdateShowTime = Time.realtimeSinceStartup;
            fps.text = m_FPS.ToString();
        }
    }
}
