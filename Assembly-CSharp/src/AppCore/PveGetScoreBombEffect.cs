/*
 * Plays a brief shake-scale burst at a given world position and hides itself when done. Each Show
 * kills any running tween first, so a new call restarts the effect rather than stacking shakes.
 */
namespace AppCore
{
    using DG.Tweening;
    using UnityEngine;

    public class PveGetScoreBombEffect : MonoBehaviour
    {
        [SerializeField]
        private float _tweenDuration = 0;
        
        private Tweener _lastTweener;

        public void Show(Vector3 position)
        {
            this.transform.position = position;
            this._lastTweener?.Kill();
            this.gameObject.SetActive(true);
            transform.localScale = Vector3.one;
            this._lastTweener = this.transform.DOShakeScale(this._tweenDuration, 1);
            this._lastTweener.OnComplete(() =>
            {
                this._lastTweener = null;
                this.gameObject.SetActive(false);
            });
        }
    }
}
