/*
 * Loads a queue of view prefabs one at a time from Resources and passes each to a callback.
 * StartLoadView sets the queue and callback and activates the object. FixedUpdate then starts a
 * load whenever entries remain and none is running, and deactivates the object once the queue is
 * empty. Each load picks the head entry's Vertical or Horizontal name by screen orientation, then
 * removes that entry.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class CachedViewObject : MonoBehaviour
{
    [SerializeField]
    private List<ViewManagerPrefabsData> _datas;

    [SerializeField]
    private bool _isLoading;

    public ViewManagerPrefabsData CurrentView
    {
        get
        {
            if (this._datas.Count <= 0)
                return (ViewManagerPrefabsData)null;
            return this._datas[0];
        }
    }

    private event Action<ViewManagerPrefabsData, GameObject> _onCompolete;

    public void StartLoadView(
      List<ViewManagerPrefabsData> datas,
      Action<ViewManagerPrefabsData, GameObject> onCompolete)
    {
        this._datas = datas;
        this._onCompolete = onCompolete;
        this.gameObject.SetActive(true);
    }

    private void FixedUpdate()
    {
        // _isLoading stops a second coroutine from starting while the head entry is still loading,
        // because FixedUpdate keeps firing during the wait.
        if (this._datas != null && this._datas.Count > 0 && !this._isLoading)
            this.StartCoroutine(this.LoadView());
        else if (this._datas == null || this._datas.Count == 0)
            this.gameObject.SetActive(false);
    }

    private IEnumerator LoadView()
    {
        this._isLoading = true;
        ViewManagerPrefabsData currentView = this._datas[0];
        string ResName = UIViewManager.IsVerticalScreen ? currentView.Vertical : currentView.Horizontal;
        ResourceRequest Rq = Resources.LoadAsync(ResName);
        yield return (object)Rq;
        this._isLoading = false;
        // The entry is removed even if loading fails, so a bad resource name is logged once and
        // skipped instead of retried forever.
        this._datas.RemoveAt(0);
        if (Rq.asset != (UnityEngine.Object)null)
        {
            if (this._onCompolete != null)
                this._onCompolete(currentView, Rq.asset as GameObject);
        }
        else
            Debug.LogError((object)("ViewManager load resouce is null:" + ResName));
    }
}
