using UnityEngine;

/// <summary>
/// Marks an object whose click keeps the level panel (UIChoosePveLevel) open.
/// </summary>
public class IgnoreCloseUIChoosePveLevelPnl : MonoBehaviour
{
}
