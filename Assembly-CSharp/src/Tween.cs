/*
 * Runs a per-object quadratic ease-out from one Vector3 to another over a set duration. It reports
 * each frame's value through an update callback and calls finish once at the end. ValueTo reuses
 * or adds the Tween component and resets its state, so a second call on the same object replaces
 * the running tween.
 */
using UnityEngine;

public class Tween : MonoBehaviour
{
    private Vector3 from;
    private Vector3 to;
    private float duration;
    private System.Action<Vector3> update;
    private System.Action finish;
    private float elapsedtime;
    private bool working;

    public static Vector3 ValueTo(GameObject obj, Vector3 from, Vector3 to, float duration, System.Action<Vector3> update = null, System.Action finish = null)
    {
        var tween = obj.GetComponent<Tween>();
        if (!tween)
        {
            tween = obj.AddComponent<Tween>();
        }
        tween.elapsedtime = 0f;
        tween.working = true;
        tween.enabled = true;
        tween.from = from;
        tween.to = to;
        tween.duration = duration;
        tween.update = update;
        tween.finish = finish;
        // The returned value is always zero; results arrive only through the update callback.
        return Vector3.zero;
    }

    private static Vector3 QuadOut(Vector3 start, Vector3 end, float duration, float elapsedTime)
    {
        if (elapsedTime >= duration)
        {
            return end;
        }
        else
        {
            // With t = elapsed/duration, this equals start + (end - start)·t·(2 - t), so at t =
            // 0.5 the value is three quarters of the way to end.
            return ((elapsedTime / duration) * (elapsedTime / duration - 2.0f)) * -(end - start) + start;
        }
    }

    void Update()
    {
        if (working)
        {
            elapsedtime += Time.deltaTime;
            var value = QuadOut(from, to, duration, elapsedtime);
            if (update != null)
            {
                update(value);
            }
            if (elapsedtime >= duration)
            {
                working = false;
                this.enabled = false;
                if (finish != null)
                {
                    finish();
                }
            }
        }
    }
}
