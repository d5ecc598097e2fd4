/*
 * Shifts the object sideways by TranslateDistance when A or D is pressed. When trail translation
 * is enabled, it also shifts every TrailRenderer_Base in its children by the same vector, so the
 * trails jump with it.
 */
using PigeonCoopToolkit.Effects.Trails;
using UnityEngine;

public class TankTranslator : MonoBehaviour
{
    public float TranslateDistance;
    public bool TrailTranslationEnabled;

    private void Update()
    {
        var vec = Vector3.zero;
        // If both keys go down in the same frame, A wins.
        if (Input.GetKeyDown(KeyCode.A))
        {
            vec = transform.right * TranslateDistance;
        }
        else if (Input.GetKeyDown(KeyCode.D))
        {
            vec = -transform.right * TranslateDistance;
        }
        if (vec != Vector3.zero)
        {
            transform.Translate(vec);
            if (TrailTranslationEnabled)
            {
                foreach (var item in GetComponentsInChildren(typeof(TrailRenderer_Base)))
                {
                    (item as TrailRenderer_Base).Translate(vec);
                }
            }
        }
    }
}
