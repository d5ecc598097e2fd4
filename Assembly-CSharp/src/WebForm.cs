/*
 * Every method here has an empty body, so calls to open or close the web control have no effect.
 */
using AppCore;
using Common;
using UnityEngine;

//web控件
public static class WebForm
{
    public static void Init()
    {
    }

    public static void Uninit()
    {
    }

    public static void Open(int left, int top, int width, int height, string url, bool hasScroolBar)
    {

    }

    public static void Open(int width, int height, string url, bool hasScroolBar)
    {

    }

    public static void Close()
    {

    }
}
