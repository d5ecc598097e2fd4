/*
 * Flips a target object's active state when the toggle value is true and hides it when false. When
 * the target becomes visible, its child toggles are all cleared, and then the last one that was on
 * (or the first, if none was) is switched back on.
 */
using UnityEngine;
using UnityEngine.UI;
class ActiveSwitch : MonoBehaviour
{
    public GameObject m_Target;
    public void onChangeValue(bool bValue)
    {
        if (bValue)
        {
            m_Target.SetActive(!m_Target.activeSelf);

            if (m_Target.activeSelf)
            {
                int index = 0;
                Toggle[] toggles = m_Target.GetComponentsInChildren<Toggle>();
                for (int i = 0; i < toggles.Length; i++)
                {
                    if (toggles[i].isOn)
                    {
                        index = i;
                    }

                    toggles[i].isOn = false;
                }

                toggles[index].isOn = true;
            }

        }
        else
        {
            m_Target.SetActive(false);
        }
    }
}
