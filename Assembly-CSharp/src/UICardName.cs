/*
 * Sets a text label to the display name of a card definition.
 */
using Models;
using UnityEngine;
using UnityEngine.UI;


public class UICardName : MonoBehaviour
{
	public Text m_labName;
	public Color[] m_Colors;
	public void Refresh(PropsCardDefine CardDefine)
	{
		m_labName.text = CardDefine.DisplayName;
	}
}
