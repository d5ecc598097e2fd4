/*
 * Unity test component that starts the App singleton in Start; OnClick runs IntKeyTest, StrKeyTest
 * and SyncListTest in that order.
 */
using UnityEngine;
using AppCore;
using Common;
using Models;

public class CustomResolverTest : MonoBehaviour
{
    void Start()
    {
        App app = Singleton<App>.Instance;

        app.Start();
    }

    internal void IntKeyTest()
    {
    }

    internal void StrKeyTest()
    {
    }

    internal void SyncListTest()
    {
    }

    public void OnClick()
    {
        IntKeyTest();
        StrKeyTest();
        SyncListTest();
    }
}
