/*
 * A MonoBehaviour with empty Init and UnInit hooks and one boolean field.
 */
using Common;
using Models;
using UnityEngine;
using UnityEngine.UI;

public class GetDefaultDisguiseGuide : MonoBehaviour
{
    private bool _haveDefaultFashion;

    public void Init()
    {
        
    }

    public void UnInit()
    {

    }
}
