/*
 * Spins its object as a waiting indicator: the first enable builds a looping 0.75-second rotation
 * tween, later enables resume it, and disabling pauses it.
 */
using DG.Tweening;
using UnityEngine;

public class UIWatiItem : MonoBehaviour
{
    private Tweener m_Tweener;

    void OnEnable()
    {
        if(null==m_Tweener)
        {
            transform.localEulerAngles = new Vector3(0, 0, 180);
            m_Tweener = transform.DOLocalRotate(new Vector3(0, 0, 360), 0.75f, RotateMode.Fast).SetEase(Ease.OutBack).SetLoops(-1);
        }
        else
        {
            m_Tweener.Play();
        }
    }

    void OnDisable()
    {
        m_Tweener.Pause();
    }
}
