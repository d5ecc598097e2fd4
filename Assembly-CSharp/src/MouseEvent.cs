/*
 * Turns left mouse presses into events: one click event per press, and a double-click event when a
 * second press comes within 0.3 seconds of the first.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class MouseEvent : MonoBehaviour
{
    private bool mouseDownStatus;
    private int mouseDownCount;
    private float lastTime;
    private float currentTime;

    public event Action OnClickEvent;
    public event Action OnDoubleClickEvent;

    void Start()
    {
    }

    void Update()
    {
        if (Input.GetMouseButtonDown(0))
        {
            if (!mouseDownStatus)
            {
                mouseDownStatus = true;

                if (OnClickEvent != null)
                    OnClickEvent();

                if (mouseDownCount == 0)
                    lastTime = Time.realtimeSinceStartup;

                mouseDownCount++;
            }
        }
        if (Input.GetMouseButtonUp(0))
        {
            mouseDownStatus = false;
        }
        // Presses at 1.00 and 1.20 differ by 0.20, which counts as a double click and resets the
        // count to 0; a second press at 1.50 instead becomes the first press of a new pair.
        if (mouseDownStatus && mouseDownCount >= 2)
        {
            currentTime = Time.realtimeSinceStartup;
            if (currentTime - lastTime < 0.3f)
            {
                lastTime = currentTime;
                mouseDownCount = 0;
                if (OnDoubleClickEvent != null)
                    OnDoubleClickEvent();
            }
            else
            {
                lastTime = Time.realtimeSinceStartup;
                mouseDownCount = 1;
            }
        }
    }
}
