/*
 * Runs timer coroutines on a single persistent GameObject, which is found in the scene or created
 * on first access. Each timer waits its interval, given in milliseconds, with WaitForSeconds, so
 * 1500 becomes 1.5 s of scaled time. It then calls onTick(true) and repeats while that returns
 * true; the first tick comes after one full interval.
 */
using System;
using System.Collections;
using UnityEngine;

namespace AppCore.Common
{
    public class UnityTimerController : MonoBehaviour
    {
        private static UnityTimerController _instance;

        public static UnityTimerController Instance
        {
            get
            {
                if (_instance == null)
                {
                    _instance = FindObjectOfType(typeof(UnityTimerController)) as UnityTimerController;
                    if (_instance == null)
                    {
                        _instance = new GameObject("TimerController").AddComponent<UnityTimerController>();
                    }
                    // The object is kept across scene loads, so running timers survive scene
                    // changes.
                    DontDestroyOnLoad(_instance);
                }

                return _instance;
            }
        }

        public Coroutine CreateTimer(double interval, Func<bool, bool> onTick)
        {
            return StartCoroutine(WaitForTimer(interval, onTick));
        }

        public void DestroyTimer(Coroutine timer)
        {
            StopCoroutine(timer);
        }

        private IEnumerator WaitForTimer(double interval, Func<bool, bool> onTick)
        {
            do
            {
                yield return new WaitForSeconds((float)(interval / 1000.0));
            } while (onTick(true));
        }
    }
}
