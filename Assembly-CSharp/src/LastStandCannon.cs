using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// My cannon in the last stand: its attack addition shown; a shot at the targets' positions is
/// art only.
/// </summary>
public class LastStandCannon : MonoBehaviour
{
    [SerializeField] private Text _atkAddition;

    public void SetATKAddition(float atkAddition)
    {
        this._atkAddition.text = atkAddition.ToString("P0");
    }

    public void Fire(List<Vector3> targets)
    {
    }

    public void Reset()
    {
        this._atkAddition.text = string.Empty;
    }
}
