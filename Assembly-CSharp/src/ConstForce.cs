using PigeonCoopToolkit.Effects.Trails;
using UnityEngine;

public class ConstForce : MonoBehaviour
{
    public float speed;

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        // Read again every frame, so added plumes and changes to speed or facing apply at once.
        var foundPlumeSet = GetComponents<SmokePlume>();
        foreach (var plume in foundPlumeSet)
        {
            plume.ConstantForce = transform.forward * speed;
        }
    }
}
