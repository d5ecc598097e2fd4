using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// A whole-number input kept between a minimum and a maximum (e.g. how many of an item to use).
/// </summary>
public class IntInputField : MonoBehaviour
{
    public InputField m_Input;
    int m_Min;
    int m_Max;

    public void Init(int min, int max, int value)
    {
        m_Min = min;
        m_Max = max;
        m_Input.text = value.ToString();
    }

    /// <summary>
    /// The typed number brought into the range; text that is not a number gives the minimum.
    /// </summary>
    public int GetValue()
    {
        return int.TryParse(m_Input.text, out var value) ? Mathf.Clamp(value, m_Min, m_Max) : m_Min;
    }
}
