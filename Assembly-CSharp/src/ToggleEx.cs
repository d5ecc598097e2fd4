/*
 * Mirrors a Toggle's state onto its visuals: the target graphic shows when the toggle is off, and
 * the check graphic and optional effect show when it is on. Start applies the initial state, and
 * the listener is attached only while the component is enabled.
 */
using UnityEngine;
using UnityEngine.UI;

public class ToggleEx : MonoBehaviour {

    private Toggle T = null;
    /// <summary>
    /// Looks up the sibling Toggle lazily and caches it, so OnEnable, which runs before Start, can
    /// use it.
    /// </summary>
    private Toggle getToggle()
    {
        if (T == null)
        {
            T = GetComponent<Toggle>();
        }
        return T;
    }
    public GameObject m_Effect;
    public void Awake()
    {
       
    }
	public void OnValueChange (bool bValue) 
    {
        getToggle().targetGraphic.gameObject.SetActive(!bValue);
        if ( getToggle().graphic != null)
        {
            getToggle().graphic.gameObject.SetActive( bValue);
        }
        if (m_Effect != null)
        {
            m_Effect.gameObject.SetActive(bValue);
        }
    }

    public void Start()
    {
        getToggle().targetGraphic.gameObject.SetActive(!getToggle().isOn);
        if ( getToggle().graphic != null)
        {
            getToggle().graphic.gameObject.SetActive(getToggle().isOn);
        }
        if (m_Effect != null)
        {
            m_Effect.gameObject.SetActive(getToggle().isOn);
        }
    }

    void OnEnable()
    {
        getToggle().onValueChanged.AddListener(OnValueChange);
    }

    void OnDisable()
    {
        getToggle().onValueChanged.RemoveListener(OnValueChange);
    }
}
