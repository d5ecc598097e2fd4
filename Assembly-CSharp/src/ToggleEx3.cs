/*
 * Shows the toggle's check graphic and an optional effect object only while the toggle is on. The
 * state is applied in Start and again on each value change, and ExecuteInEditMode makes Start run
 * in the editor too.
 */
using UnityEngine;
using UnityEngine.UI;
[ExecuteInEditMode]
[RequireComponent(typeof(Toggle))]
public class ToggleEx3 : MonoBehaviour {
	private Toggle T;
	[SerializeField]
	private GameObject m_Effect;

	private Toggle GetToggle() {
		if (T == null) {
			T = GetComponent<Toggle>();
		}
		return T;
	}

	public void Start() {
		bool bValue = GetToggle().isOn;
		if (GetToggle().graphic!=null) {
			GetToggle().graphic.gameObject.SetActive(bValue);
		}
		if (m_Effect!=null) {
			m_Effect.gameObject.SetActive(bValue);
		}
        GetToggle().onValueChanged.AddListener(OnValueChange);
    }

	/// <summary>
	/// Removes the listener that Start added.
	/// </summary>
	private void OnDestroy() {
        GetToggle().onValueChanged.RemoveListener(OnValueChange);
    }

    void OnValueChange(bool bValue)
    {
		if (GetToggle().graphic!=null) {
			GetToggle().graphic.gameObject.SetActive(bValue);
		}
		if (m_Effect!=null) {
			m_Effect.gameObject.SetActive(bValue);
		}
	}
}
