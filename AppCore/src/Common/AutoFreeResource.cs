/*
 * Returns its GameObject to GameObjectPool after WaitSeconds, or earlier when the fight is about
 * to quit if FreeOnFightStop is set. GameObjectPool calls Init on allocation and Destroy on free.
 * Free runs Destroy first, which nulls _timer, so a later tick or quit event finds no timer and
 * does nothing.
 */
using UnityEngine;
using UnityEngine.Events;
using Common;

namespace AppCore.Common
{
    public class AutoFreeResource : MonoBehaviour
    {
        [System.Serializable]
        public class OnFree : UnityEvent<AutoFreeResource>
        {
        }

        public float WaitSeconds = 1f;
        public bool FreeOnFightStop = true;
        public OnFree onFree;

        private ITimer _timer;

        public void Init()
        {
            FightManager.Instance.OnBeforeNotifyQuitFight += BeforeNotifyQuitFight;

            _timer = TimerFactory.Instance.Create(TimerType.Unity, "AutoFreeResource.Timer");
            // Seconds become timer milliseconds and are truncated: 1.5 gives 1500, and 0.0005
            // gives 0.
            _timer.Interval = (long)(WaitSeconds * 1000f);
            _timer.OnTick += TimerTick;
            _timer.Active = true;
        }

        public void Destroy()
        {
            FightManager.Instance.OnBeforeNotifyQuitFight -= BeforeNotifyQuitFight;

            if (_timer != null)
            {
                _timer.Active = false;
                _timer.OnTick -= TimerTick;
                _timer.Destroy();
                _timer = null;
            }
        }

        private void TimerTick(ITimer sender)
        {
            Free();
        }

        private void Free()
        {
            if (_timer != null)
            {
                Destroy();

                if (gameObject != null)
                {
                    GameObjectPool.Free(gameObject);
                    // onFree fires only after the object is back in the pool.
                    onFree.Invoke(this);
                }
            }
        }

        private void BeforeNotifyQuitFight(FightManager sender)
        {
            if (FreeOnFightStop)
            {
                Free();
            }
        }
    }
}
