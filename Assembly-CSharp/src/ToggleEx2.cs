/*
 * Shows the target graphic and optional effect only while the toggle is on, and keeps the check
 * graphic active at all times. Start applies the initial state and adds the listener, and
 * OnDestroy removes it, so the listener stays attached while the object is disabled.
 */
using UnityEngine;
using UnityEngine.UI;

[RequireComponent(typeof(Toggle))]
public class ToggleEx2 : MonoBehaviour
{
  Toggle T = null;
  Toggle GetToggle()
  {
    if (T == null)
    {
      T = GetComponent<Toggle>();
    }
    return T;
  }

  [SerializeField] GameObject m_Effect;

  public void Start()
  {
    GetToggle().targetGraphic.gameObject.SetActive(GetToggle().isOn);
    if (GetToggle().graphic != null)
    {
      GetToggle().graphic.gameObject.SetActive(true);
    }
    GetToggle().onValueChanged.AddListener(OnValueChange);

    if (m_Effect != null)
    {
      m_Effect.gameObject.SetActive(GetToggle().isOn);
    }
  }

  void OnDestroy()
  {
    GetToggle().onValueChanged.RemoveListener(OnValueChange);
  }

  void OnValueChange(bool bValue)
  {
    GetToggle().targetGraphic.gameObject.SetActive(bValue);
    if (GetToggle().graphic != null)
    {
      GetToggle().graphic.gameObject.SetActive(true);
    }
    if (m_Effect != null)
    {
      m_Effect.gameObject.SetActive(bValue);
    }
  }
}
