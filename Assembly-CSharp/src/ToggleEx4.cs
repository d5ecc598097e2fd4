/*
 * Recolors a toggle by its state and shows an optional effect object while the toggle is on. The
 * state is applied at Start and on each change.
 */
using UnityEngine;
using UnityEngine.UI;

[RequireComponent(typeof(Toggle))]
public class ToggleEx4 : MonoBehaviour
{
    private Toggle T;
    [SerializeField] private GameObject m_Effect;
    
    [SerializeField] private Image m_imgCheck;
    private Toggle GetToggle()
    {
        if (T == null)
        {
            T = GetComponent<Toggle>();
        }

        return T;
    }

    void Start()
    {
        // Runs once before subscribing, so the colors match the initial isOn value.
        OnValueChange(GetToggle().isOn);
        GetToggle().onValueChanged.AddListener(OnValueChange);
        if (m_Effect != null)
        {
            m_Effect.gameObject.SetActive(GetToggle().isOn);
        }
    }

    /// <summary>
    /// When on, the background turns grey (0.5) and the check mark white; when off, the reverse.
    /// targetGraphic and m_imgCheck have no null check, so both must be assigned.
    /// </summary>
    void OnValueChange(bool bValue)
    {
        Toggle toggle = GetToggle();
        if (bValue)
        {
            toggle.targetGraphic.color = new Color(0.5f, 0.5f, 0.5f, 1);
            m_imgCheck.color = new Color(1, 1, 1, 1);
        }
        else
        {
            toggle.targetGraphic.color = new Color(1, 1, 1, 1);
            m_imgCheck.color = new Color(0.5f, 0.5f, 0.5f, 1);
        }

        if (m_Effect != null)
        {
            m_Effect.gameObject.SetActive(bValue);
        }
    }
}
