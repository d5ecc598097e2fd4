/*
 * Spawns a pooled text object from resPath under this transform at its origin and tweens it by
 * offset over duration seconds. It returns the object to the pool when the tween completes. The
 * prefab needs Text and RectTransform components.
 */
using AppCore;
using AppCore.Common;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class FloatingText : MonoBehaviour
{
    [SerializeField]
    private string resPath;
    [SerializeField]
    private Vector3 offset;
    [SerializeField]
    private float duration;
    
    public void Show(string text)
    {
        var obj = GameObjectPool.Allocate(resPath);
        
        var txt = obj.GetComponent<Text>();
        txt.text = text;

        var rectTransform = obj.GetComponent<RectTransform>();
        rectTransform.SetParent(transform);
        rectTransform.localScale = Vector3.one;
        rectTransform.localPosition = Vector3.zero;
        rectTransform.gameObject.SetActive(true);

        rectTransform.DOBlendableLocalMoveBy(offset, duration).OnComplete(() =>
        {
            GameObjectPool.Free(obj);
        });
    }
}
