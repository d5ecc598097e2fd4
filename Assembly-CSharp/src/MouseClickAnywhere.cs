/*
 * Once BeginCheck arms it, the next left click anywhere turns the assigned Toggle off after 0.2
 * seconds and disarms the check; disabling the object also disarms it.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 在物体激活时检测鼠标点击
/// 如果鼠标点击了屏幕，0.2秒后关闭开关
/// </summary>
public class MouseClickAnywhere : MonoBehaviour
{
    public Toggle m_Object;

    private bool m_bCheck;
    public void BeginCheck(bool bCheck)
    {
        m_bCheck = bCheck;
    }

    void OnDisable()
    {
        m_bCheck = false;
    }

    void OnEnable()
    {
        
    }

    void CloseSelf()
    {
        if (m_Object.isOn)
        {
            m_Object.isOn = false;
        }
    }

    void Update()
    {
        if (Input.GetMouseButtonDown(0))
        {
            if (m_bCheck)
            {
                var guideView = UIViewManager.GetInstance().GetView("UIGuideView");
                // While the guide view is shown, the click is ignored and the check stays armed
                // for the next click.
                if (guideView != null)
                {
                    if (guideView.State == UIBaseView.ShowState.Show)
                    {
                        return;
                    }
                }

                Invoke("CloseSelf", 0.2f);
                m_bCheck = false;
            }
        }
    }
}
