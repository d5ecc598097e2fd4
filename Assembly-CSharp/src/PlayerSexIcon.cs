/*
 * Toggles a male or female icon image to match the Sex assigned through the property.
 */
using Models;
using UnityEngine;
using UnityEngine.UI;

public class PlayerSexIcon : MonoBehaviour
{
    [SerializeField]
    private Image male;
    [SerializeField]
    private Image female;

    /// <summary>
    /// It is serialized but hidden in the inspector. Only the setter updates the images, so a value
    /// restored by serialization alone leaves the images as they were.
    /// </summary>
    [HideInInspector, SerializeField]
    private Sex sex;
    public Sex Sex
    {
        get
        {
            return sex;
        }
        set
        {
            sex = value;
            switch (sex)
            {
                case Sex.Female:
                    male.enabled = false;
                    female.enabled = true;
                    break;
                case Sex.Male:
                    male.enabled = true;
                    female.enabled = false;
                    break;
                // Any other Sex value hides both icons.
                default:
                    male.enabled = false;
                    female.enabled = false;
                    break;
            }
        }
    }
}
