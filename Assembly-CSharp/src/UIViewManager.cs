/*
 * Opens and closes UI views by name from a JSON config that maps each name to a prefab path for
 * portrait and for landscape. ShowView runs the name through BeforeOpenViewFilterChain, takes the
 * view from the cache for the current orientation or allocates it from GameObjectPool, and closes
 * other views as its show mode asks. OpenView then parents the view under the layer for its form
 * type, stretches it to fill that layer, and opens it and any related views. Shown views are
 * tracked by name in one shared dictionary, which AddDisplayerView and RemoveDisplayerView add to
 * and remove from. CloseView shows the freeze mask from the start to the end of each close. Init
 * must run before the static calls, since it creates the dictionaries they use.
 */
using System.Collections.Generic;
using UnityEngine;
using AppCore.Common;
using UnityEngine.UI;
using System;
using DG.Tweening;
using Common;
using Beebyte.Obfuscator;
using Newtonsoft.Json;

public class UIViewManager : GameBehaviour
{
    public const string PATH_CONFIGH = "Config/UIMangerConfig";
    /// <summary>
    /// Parsed config; SetReferenceResolution parses it itself when Init has not, so an orientation
    /// switch before Init still finds the resolutions.
    /// </summary>
    private static ViewManagerData _jsonData;
    /// <summary>
    /// View name to prefab path, one map per orientation; both are filled from the same config
    /// entries in Init and chosen by GetViewPaths.
    /// </summary>
    private static Dictionary<string, string> _dicVerticalViewPaths;
    private static Dictionary<string, string> _dicHorizontalViewPaths;
    /// <summary>
    /// Loaded view instances per orientation, keyed by view name; GetALLUIView picks one by the
    /// current orientation, so a view loaded in portrait is loaded again, as a separate instance,
    /// after a switch to landscape.
    /// </summary>
    private static Dictionary<string, UIBaseView> _dicALLVerticalUIView;
    private static Dictionary<string, UIBaseView> _dicALLHorizontalUIView;
    /// <summary>
    /// Views now shown, keyed by GameObject name, which LoadUIForm sets to the view name; this one
    /// map serves both orientations.
    /// </summary>
    private static Dictionary<string, UIBaseView> _dicCurrentShowUIView;
    private static CachedViewObject _cachedViewObject;

    public Action<string, UIBaseView> OnOpenView;
    public Action<string, UIBaseView> OnCloseView;

    [SerializeField] protected Transform _canvasTransfrom;
    [SerializeField] protected Transform _normalTransform;
    [SerializeField] protected Transform _fixedTransform;
    [SerializeField] protected Transform _popupTransform;
    [SerializeField] protected Transform _guideTransform;
    [SerializeField] protected Transform _topTransform;
    [SerializeField] protected Transform _uiScriptsTransform;
    [SerializeField] protected GameObject _freezeMask;
    public Canvas _Canvas;

    [SerializeField] private CanvasScaler _canvasScaler;
    /// <summary>
    /// Selects which path map, view cache, screen orientation and reference resolution are in use.
    /// </summary>
    private static bool _isVerticalScreen = true;

    private static UIViewManager _instance;

    public void Init()
    {
        // Init always resets to landscape; the resolution for that is applied at the end.
        _isVerticalScreen = false;
        TextAsset formsConfigInfos = ResourcePool.LoadResource(PATH_CONFIGH, typeof(TextAsset)) as TextAsset;
        if (formsConfigInfos != null)
        {
            List<ViewManagerPrefabsData> cachedList = new List<ViewManagerPrefabsData>();

            _dicALLVerticalUIView = new Dictionary<string, UIBaseView>();
            _dicALLHorizontalUIView = new Dictionary<string, UIBaseView>();
            _dicCurrentShowUIView = new Dictionary<string, UIBaseView>();

            _dicVerticalViewPaths = new Dictionary<string, string>();
            _dicHorizontalViewPaths = new Dictionary<string, string>();

            // JsonUtility fills the public fields of ViewManagerData, so the JSON keys must match
            // those field names.
            _jsonData = JsonUtility.FromJson<ViewManagerData>(formsConfigInfos.text);
            var viewPrefabList = _jsonData.Prefabs;

            for (int i = 0; i < viewPrefabList.Count; i++)
            {
                ViewManagerPrefabsData data = viewPrefabList[i];
                // Dictionary.Add throws on a repeated Name, so each config entry needs a distinct
                // Name.
                _dicVerticalViewPaths.Add(data.Name, data.Vertical);
                _dicHorizontalViewPaths.Add(data.Name, data.Horizontal);

                if (data.IsCached)
                {
                    cachedList.Add(data);
                }
            }
        }
        else
        {
            Debug.LogError("Config/UIMangerConfig.json配置表不存才");
        }

        // _instance is used directly, so GetInstance must have set it before Init runs, or this
        // throws.
        _instance.SetReferenceResolution();
    }

    /// <summary>
    /// 界面打开时触发;参数为ui打开的类型，以及该界面的UIBaseView实例
    /// </summary>
    public static event Action<UIBaseView, string> OnViewOpenEvent;

    public static bool IsVerticalScreen { get { return _isVerticalScreen; } }

    /// <summary>
    /// Finds the scene's UIViewManager on first use and caches it; returns null while no such
    /// component exists.
    /// </summary>
    public static UIViewManager GetInstance()
    {
        if (_instance == null)
        {
            _instance = FindObjectOfType<UIViewManager>();
        }
        return _instance;
    }

    protected override void Awake()
    {
        base.Awake();
        // The scaler is taken from this same GameObject, replacing any value set in the Inspector.
        _canvasScaler = GetComponent<CanvasScaler>();
    }

    /// <summary>
    /// Does nothing when already landscape; otherwise flips the flag and reapplies orientation and
    /// resolution, while views already loaded stay in the portrait cache.
    /// </summary>
    public static void SetHorizontalScreen()
    {
        if (_isVerticalScreen == false)
        {
            return;
        }
        _isVerticalScreen = false;
        GetInstance().SetReferenceResolution();
    }

    public static void SetVerticalScreen()
    {
        if (_isVerticalScreen == true)
        {
            return;
        }
        _isVerticalScreen = true;
        GetInstance().SetReferenceResolution();
    }

    protected static Dictionary<string, UIBaseView> GetALLUIView()
    {
        if (_isVerticalScreen == false)
        {
            return _dicALLHorizontalUIView;
        }
        else
        {
            return _dicALLVerticalUIView;
        }
    }

    protected Dictionary<string, string> GetViewPaths()
    {
        if (_isVerticalScreen == false)
        {
            return _dicHorizontalViewPaths;
        }
        else
        {
            return _dicVerticalViewPaths;
        }
    }

    private void SetReferenceResolution()
    {
        if (_jsonData == null)
        {
            // Parses the config here when Init has not, for example when the orientation is
            // switched first.
            _jsonData = JsonUtility.FromJson<ViewManagerData>((ResourcePool.LoadResource(PATH_CONFIGH, typeof(TextAsset)) as TextAsset).text);
        }
        // Portrait scales the canvas by the reference width (matchWidthOrHeight 0), landscape by
        // the reference height (1); ReferenceResolution is read as [width, height] and needs at
        // least two entries.
        if (_isVerticalScreen)
        {
            Screen.orientation = ScreenOrientation.Portrait;
            int[] arr = _jsonData.Canvas.Vertical.ReferenceResolution;
            _canvasScaler.referenceResolution = new Vector2(arr[0], arr[1]);
            _canvasScaler.matchWidthOrHeight = 0;
        }
        else
        {
            Screen.orientation = ScreenOrientation.LandscapeLeft;
            int[] arr = _jsonData.Canvas.Horizontal.ReferenceResolution;
            _canvasScaler.referenceResolution = new Vector2(arr[0], arr[1]);
            _canvasScaler.matchWidthOrHeight = 1;
        }
    }

    /// <summary>
    /// Closes every shown view whose name is not in uiFormNames. The start callback goes only to
    /// the first view closed and the complete callback only to the last; with one view it gets
    /// both, and with none neither runs. For three views A, B, C: A gets onStartTween, B nothing, C
    /// onCompleteTween.
    /// </summary>
    public static void HidAllViewEX(string[] uiFormNames, TweenedAction onStartTween = null, TweenedAction onCompleteTween = null)
    {
        // Names are gathered before any close runs, so the shown map is not changed while it is
        // being enumerated, which Dictionary forbids.
        List<string> closeViews = new List<string>();
        foreach (var tempUIViewName in _dicCurrentShowUIView.Keys)
        {
            bool needKeepUIView = false;
            for (int i = 0; i < uiFormNames.Length; i++)
            {
                if (tempUIViewName == uiFormNames[i])
                {
                    needKeepUIView = true;
                    break;
                }
            }
            if (!needKeepUIView)
            {
                closeViews.Add(tempUIViewName);
            }
        }

        for (int i = 0; i < closeViews.Count; i++)
        {
            if (i == 0 && i == closeViews.Count - 1)
            {
                HidView(closeViews[i], onStartTween, onCompleteTween);
            }
            else if (i != 0 && i != closeViews.Count - 1)
            {
                HidView(closeViews[i]);
            }
            else if (i == 0)
            {
                HidView(closeViews[i], onStartTween, null);
            }
            else if (i == closeViews.Count - 1)
            {
                HidView(closeViews[i], null, onCompleteTween);
            }
        }
    }

    /// <summary>
    /// Like the overload above, but also keeps any view whose relating layer is not None and equals
    /// Layer.
    /// </summary>
    public static void HidAllViewEX(UIRelatingLayer Layer, string[] uiFormNames, TweenedAction onStartTween = null, TweenedAction onCompleteTween = null)
    {
        List<string> closeViews = new List<string>();
        foreach (var tempUIViewwPair in _dicCurrentShowUIView)
        {
            bool needKeepUIView = false;
            for (int i = 0; i < uiFormNames.Length; i++)
            {
                // The layer test sits inside the loop over names, so when uiFormNames is empty no
                // view is kept, whatever its layer.
                if (tempUIViewwPair.Key == uiFormNames[i] || (tempUIViewwPair.Value.TypeUI.UIForm_RelatingLayer != UIRelatingLayer.None && tempUIViewwPair.Value.TypeUI.UIForm_RelatingLayer == Layer))
                {
                    needKeepUIView = true;
                    break;
                }
            }
            if (!needKeepUIView)
            {
                closeViews.Add(tempUIViewwPair.Key);
            }
        }

        for (int i = 0; i < closeViews.Count; i++)
        {
            if (i == 0 && i == closeViews.Count - 1)
            {
                HidView(closeViews[i], onStartTween, onCompleteTween);
            }
            else if (i != 0 && i != closeViews.Count - 1)
            {
                HidView(closeViews[i]);
            }
            else if (i == 0)
            {
                HidView(closeViews[i], onStartTween, null);
            }
            else if (i == closeViews.Count - 1)
            {
                HidView(closeViews[i], null, onCompleteTween);
            }
        }
    }

    /// <summary>
    /// Passes an empty name as the one to keep, so every shown view is closed unless one is
    /// registered under an empty name.
    /// </summary>
    public static void HidAllView(TweenedAction onStartTween = null, TweenedAction onCompleteTween = null)
    {
        GetInstance().CloseAllView("", onStartTween, onCompleteTween);
    }

    /// <summary>
    /// Null or empty names are ignored; a name that is not shown closes nothing, and its callbacks
    /// never run.
    /// </summary>
    public static void HidView(string uiFormName, TweenedAction onStartTween = null, TweenedAction onCompleteTween = null)
    {
        if (string.IsNullOrEmpty(uiFormName))
        {
            return;
        }
        GetInstance().CloseView(uiFormName, onStartTween, onCompleteTween);
    }

    /// <summary>
    /// True only for views registered in the shown map; Init must have created it first.
    /// </summary>
    public static bool ViewIsShow(string uiFormName)
    {
        return _dicCurrentShowUIView.ContainsKey(uiFormName);
    }

    /// <summary>
    /// Every ShowView, and each name-with-params entry in ShowViewWithParams, asks this chain
    /// first; a false from DoFilter cancels the open.
    /// </summary>
    public static BeforeOpenViewFilterChain BeforeOpenViewFilterChain { get; private set; } = new BeforeOpenViewFilterChain();

    /// <summary>
    /// Returns the view whether or not it was opened, and null for an empty name, a vetoed name or
    /// a failed load.
    /// </summary>
    public static UIBaseView ShowView(string uiFormName, TweenedAction onStartTween = null, TweenedAction onCompleteTween = null, bool notHid = false)
    {
        if (string.IsNullOrEmpty(uiFormName))
        {
            return null;
        }

        if (!BeforeOpenViewFilterChain.DoFilter(uiFormName))
        {
            return null;
        }

        UIBaseView baseUiForm = GetInstance().LoadFormsToAllUIFormsCatch(uiFormName);

        if (baseUiForm != null)
        {
            // HideOther closes every other shown view first; HideRelatingLayer closes only other
            // shown views in the same non-None layer whose own mode is HideRelatingLayer; Normal
            // and ReverseChange just open.
            switch (baseUiForm.TypeUI.UIForms_ShowMode)
            {
                case UIFormShowMode.Normal:
                    GetInstance().OpenView(uiFormName, onStartTween, onCompleteTween, notHid);
                    break;

                case UIFormShowMode.ReverseChange:
                    GetInstance().OpenView(uiFormName, onStartTween, onCompleteTween, notHid);
                    break;

                case UIFormShowMode.HideOther:
                    GetInstance().CloseAllView(uiFormName);
                    GetInstance().OpenView(uiFormName, onStartTween, onCompleteTween, notHid);
                    break;

                case UIFormShowMode.HideRelatingLayer:
                    GetInstance().CloseAllView(baseUiForm.TypeUI.UIForm_RelatingLayer, uiFormName);
                    GetInstance().OpenView(uiFormName, onStartTween, onCompleteTween, notHid);
                    break;

                // Any other mode opens nothing, yet the view is still moved to the end of its
                // parent and OnOpenView still fires.
                default:
                    break;
            }
            // This brings the view back above any related views that OpenView opened after it in
            // the same layer.
            baseUiForm.transform.SetAsLastSibling();
            if (GetInstance().OnOpenView != null)
            {
                GetInstance().OnOpenView(uiFormName, baseUiForm);
            }
        }
        return baseUiForm;
    }

    private void DestroyBuffer(Dictionary<string, UIBaseView> buffer)
    {
        foreach (var item in buffer)
        {
            DestroyImmediate(item.Value);
        }
        buffer.Clear();
    }

    /// <summary>
    /// Returns the cached instance for the current orientation, loading and caching it on a miss;
    /// null when loading fails.
    /// </summary>
    private UIBaseView LoadFormsToAllUIFormsCatch(string uiFormsName)
    {
        UIBaseView baseUiForm;
        if (!GetALLUIView().TryGetValue(uiFormsName, out baseUiForm))
        {
            baseUiForm = LoadUIForm(uiFormsName);
        }
        return baseUiForm;
    }

    /// <summary>
    /// The mask is shown only while GuideManager is not inited or has no current guide, so closing
    /// views during a running guide leaves it off.
    /// </summary>
    public static void Freeze()
    {
        if (!GuideManager.Instance.IsInited || string.IsNullOrEmpty(GuideManager.Instance.CurrentGuideName))
            GetInstance()._freezeMask.SetActive(true);
    }

    public static void Unfreeze()
    {
        // Always hides the mask, whether or not Freeze showed it.
        GetInstance()._freezeMask.SetActive(false);
    }

    /// <summary>
    /// Allocates the prefab for the current orientation from GameObjectPool, keeps it inactive,
    /// registers its UIBaseView in the cache and calls Init on it. Returns null when the name has
    /// no path, the pool yields nothing, the canvas is unset, the prefab lacks a UIBaseView, or the
    /// name is already cached.
    /// </summary>
    private UIBaseView LoadUIForm(string uiFormName)
    {
        string path;
        GameObject goCloneUIPrefabs = null;
        if (GetViewPaths().TryGetValue(uiFormName, out path))
        {
            GameObject gms = GameObjectPool.Allocate(path, null, true);
            if (gms != null)
            {
                gms.SetActive(false);
                goCloneUIPrefabs = gms;
                // The object name becomes the key in the shown map, so it must equal the config
                // name.
                goCloneUIPrefabs.name = uiFormName;
            }
        }

        if ((_canvasTransfrom != null) && (goCloneUIPrefabs != null))
        {
            if (!(GetALLUIView().ContainsKey(uiFormName)))
            {
                UIBaseView baseUIForm = goCloneUIPrefabs.GetComponent<UIBaseView>();
                if (baseUIForm == null)
                {
                    Debug.Log("baseUiForm==null! ,请先确认窗体预设对象上是否加载了baseUIForm的子类脚本！ 参数 uiFormName=" + uiFormName);
                    // baseUIForm is null here, so this returns null.
                    return baseUIForm;
                }

                baseUIForm.IsLoadView = true;
                GetALLUIView().Add(uiFormName, baseUIForm);

                // Init runs once per instance, right after it enters the cache and before any
                // Open.
                baseUIForm.Init();
                baseUIForm.name = uiFormName;
                return baseUIForm;
            }
        }
        else
        {
            Debug.Log("_TraCanvasTransfrom==null Or goCloneUIPrefabs==null!! ,Plese Check!, 参数uiFormName=" + uiFormName);
        }

        // Also reached when the name is already cached, a case LoadFormsToAllUIFormsCatch never
        // sends here.
        Debug.Log("出现不可以预估的错误，请检查，参数 uiFormName=" + uiFormName);

        return null;
    }

    /// <summary>
    /// Closes other shown views that share Layer: a view is closed only if its layer is not None,
    /// equals Layer, and its own show mode is HideRelatingLayer, so views of other modes in that
    /// layer stay open. curViewName is never closed.
    /// </summary>
    private void CloseAllView(UIRelatingLayer Layer, string curViewName = "", TweenedAction onStartTween = null, TweenedAction onCompleteTween = null)
    {
        List<string> closeViews = new List<string>();
        foreach (var tempUIViewwPair in _dicCurrentShowUIView)
        {
            if (tempUIViewwPair.Key != curViewName)
            {
                if (tempUIViewwPair.Value.TypeUI.UIForm_RelatingLayer != UIRelatingLayer.None && tempUIViewwPair.Value.TypeUI.UIForm_RelatingLayer == Layer)
                {
                    if (tempUIViewwPair.Value.TypeUI.UIForms_ShowMode != UIFormShowMode.HideRelatingLayer)
                    {
                        continue;
                    }

                    closeViews.Add(tempUIViewwPair.Key);
                }
            }
        }

        // Callbacks are split as in HidAllViewEX: the start callback on the first close, the
        // complete callback on the last.
        for (int i = 0; i < closeViews.Count; i++)
        {
            string viewName = closeViews[i];
            if (i == 0 && i == closeViews.Count - 1)
            {
                CloseView(viewName, onStartTween, onCompleteTween);
            }
            else if (i != 0 && i != closeViews.Count - 1)
            {
                CloseView(viewName, null, null);
            }
            else if (i == 0)
            {
                CloseView(viewName, onStartTween, null);
            }
            else if (i == closeViews.Count - 1)
            {
                CloseView(viewName, null, onCompleteTween);
            }
        }
    }

    /// <summary>
    /// Closes every shown view except curViewName, with the same first/last callback split.
    /// </summary>
    private void CloseAllView(string curViewName = "", TweenedAction onStartTween = null, TweenedAction onCompleteTween = null)
    {
        List<string> closeViews = new List<string>();
        foreach (var tempUIViewwPair in _dicCurrentShowUIView)
        {
            if (tempUIViewwPair.Key != curViewName)
            {
                closeViews.Add(tempUIViewwPair.Key);
            }
        }

        for (int i = 0; i < closeViews.Count; i++)
        {
            string viewName = closeViews[i];
            if (i == 0 && i == closeViews.Count - 1)
            {
                CloseView(viewName, onStartTween, onCompleteTween);
            }
            else if (i != 0 && i != closeViews.Count - 1)
            {
                CloseView(viewName, null, null);
            }
            else if (i == 0)
            {
                CloseView(viewName, onStartTween, null);
            }
            else if (i == closeViews.Count - 1)
            {
                CloseView(viewName, null, onCompleteTween);
            }
        }
    }

    private void OnShowView(UIBaseView view, bool isShow)
    {
        if (isShow)
        {
            if (!_dicCurrentShowUIView.ContainsKey(view.name))
            {
                _dicCurrentShowUIView.Add(view.name, view);
            }
        }
        else
        {
            if (_dicCurrentShowUIView.ContainsKey(view.name))
            {
                _dicCurrentShowUIView.Remove(view.name);
            }
        }
    }

    /// <summary>
    /// Looks only in the cache for the current orientation and never loads; null on a miss.
    /// </summary>
    public UIBaseView GetView(string uiFormName)
    {
        UIBaseView v;
        GetALLUIView().TryGetValue(uiFormName, out v);
        return v;
    }

    private void OpenView(string uiFormName, TweenedAction onStartTween, TweenedAction onCompleteTween, bool notHid)
    {
        UIBaseView v;
        // A view already shown in state Show is not reopened: the start callback, Refresh and the
        // complete callback run at once, and no related views or OnViewOpenEvent follow.
        if (_dicCurrentShowUIView.TryGetValue(uiFormName, out v))
        {
            if (v.State == UIBaseView.ShowState.Show)
            {
                if (onStartTween != null)
                {
                    onStartTween();
                }
                v.Refresh();
                if (onCompleteTween != null)
                {
                    onCompleteTween();
                }
                return;
            }
        }

        UIBaseView baseUIForm;
        GetALLUIView().TryGetValue(uiFormName, out baseUIForm);
        if (baseUIForm != null)
        {
            // The form type picks the layer parent; an unknown type leaves the parent as it is.
            switch (baseUIForm.TypeUI.UIForms_Type)
            {
                case UIFormType.Normal:
                    baseUIForm.transform.SetParent(_normalTransform, false);
                    break;

                case UIFormType.Fixed:
                    baseUIForm.transform.SetParent(_fixedTransform, false);
                    break;

                case UIFormType.PopUp:
                    baseUIForm.transform.SetParent(_popupTransform, false);
                    break;

                case UIFormType.Guide:
                    baseUIForm.transform.SetParent(_guideTransform, false);
                    break;

                case UIFormType.Top:
                    baseUIForm.transform.SetParent(_topTransform, false);
                    break;

                default:
                    break;
            }
            baseUIForm.transform.localScale = Vector3.one;
            baseUIForm.transform.localPosition = Vector3.zero;
            baseUIForm.transform.localRotation = Quaternion.identity;

            // Zero inset and zero size on each edge leave anchored position and size delta at
            // zero, so once the anchors span 0 to 1 the view fills its layer exactly.
            RectTransform rectTransform = baseUIForm.GetComponent<RectTransform>();
            rectTransform.SetInsetAndSizeFromParentEdge(RectTransform.Edge.Left, 0, 0);
            rectTransform.SetInsetAndSizeFromParentEdge(RectTransform.Edge.Top, 0, 0);
            rectTransform.SetInsetAndSizeFromParentEdge(RectTransform.Edge.Bottom, 0, 0);
            rectTransform.SetInsetAndSizeFromParentEdge(RectTransform.Edge.Right, 0, 0);
            rectTransform.anchorMin = Vector2.zero;
            rectTransform.anchorMax = Vector2.one;

            baseUIForm.transform.SetAsLastSibling();
            baseUIForm.Open(onStartTween, onCompleteTween);
            // Each related view goes through ShowView, so it is filtered and its own show mode
            // applies; OnViewOpenEvent fires only after all of them.
            string[] relevancyViews = baseUIForm.TypeUI.RelevancyViews;
            if (relevancyViews != null && relevancyViews.Length != 0)
            {
                for (int i = 0; i < relevancyViews.Length; i++)
                {
                    ShowView(relevancyViews[i]);
                }
            }
            OnViewOpenEvent?.Invoke(baseUIForm, uiFormName);
        }
    }

    /// <summary>
    /// Does nothing for a view that is not shown. Otherwise Freeze runs when the close starts,
    /// before the caller's start callback, and Unfreeze runs after the caller's complete callback,
    /// so the mask covers the whole close.
    /// </summary>
    private void CloseView(string uiFormName, TweenedAction onStartTween, TweenedAction onCompleteTween)
    {
        UIBaseView v;
        if (_dicCurrentShowUIView.TryGetValue(uiFormName, out v))
        {
            v.Close(onStart: () =>
            {
                Freeze();
                if (onStartTween != null)
                {
                    onStartTween();
                }
            }, onComplete: () =>
              {
                  if (onCompleteTween != null)
                  {
                      onCompleteTween();
                  }
                  Unfreeze();
              });
        }
    }

    /// <summary>
    /// Adds the view under its GameObject name; ignored before Init, and a second add of the same
    /// name only logs.
    /// </summary>
    public static void AddDisplayerView(UIBaseView uiBaseView)
    {
        if (_dicCurrentShowUIView == null)
            return;

        if (!_dicCurrentShowUIView.ContainsKey(uiBaseView.name))
        {
            _dicCurrentShowUIView.Add(uiBaseView.name, uiBaseView);
        }
        else
        {
            Debug.Log("已经在显示列表中不能再次加入!" + uiBaseView.name);
        }
    }

    /// <summary>
    /// Unregisters the view, drops it from the orientation cache that holds it, and returns its
    /// object to the pool. The view is freed even when it was not registered.
    /// </summary>
    public static void RemoveDisplayerView(UIBaseView uiBaseView)
    {
        // Ignored before Init has created the shown map.
        if (_dicCurrentShowUIView == null)
            return;

        if (_dicCurrentShowUIView.ContainsKey(uiBaseView.name))
        {
            _dicCurrentShowUIView.Remove(uiBaseView.name);
        }
        else
        {
            Debug.LogError("不在显示列表中不能移除!" + uiBaseView.name);
        }

        // Looks the name up by reference in both orientation caches and removes the entry from the
        // cache that holds this view.
        string viewName = _instance.GetViewName(uiBaseView);
        // OnCloseView gets the cached name, which is empty when the view is in neither cache.
        if (GetInstance().OnCloseView != null)
        {
            GetInstance().OnCloseView(viewName, uiBaseView);
        }
        UIBaseView cachedView;
        // Because the stored reference is compared too, an entry under the same name that holds
        // another instance is left in place.
        if (_dicALLVerticalUIView.TryGetValue(viewName, out cachedView) && cachedView == uiBaseView)
        {
            _dicALLVerticalUIView.Remove(viewName);
        }
        else if (_dicALLHorizontalUIView.TryGetValue(viewName, out cachedView) && cachedView == uiBaseView)
        {
            _dicALLHorizontalUIView.Remove(viewName);
        }
        GameObjectPool.Free(uiBaseView.gameObject);
    }

    /// <summary>
    /// Linear search by reference, portrait cache first; returns an empty string when neither cache
    /// holds the view.
    /// </summary>
    private string GetViewName(UIBaseView BV)
    {
        foreach (var item in _dicALLVerticalUIView)
        {
            if (item.Value == BV)
            {
                return item.Key;
            }
        }
        foreach (var item in _dicALLHorizontalUIView)
        {
            if (item.Value == BV)
            {
                return item.Key;
            }
        }
        return "";
    }

    /// <summary>
    /// Notifies the topmost active view: the popup layer is tried first, then fixed, then normal,
    /// and only the last child of each layer is checked. For example, if the last popup child is
    /// inactive and the last fixed child is active, the fixed view gets OnChangedToTop and the
    /// normal layer is not checked.
    /// </summary>
    public void UpdateTopState()
    {
        if (UpdateChildState(_popupTransform))
        {
            return;
        }
        if (UpdateChildState(_fixedTransform))
        {
            return;
        }
        UpdateChildState(_normalTransform);
    }

    /// <summary>
    /// True whenever the last child is active, even if it has no UIBaseView, and that still stops
    /// the search.
    /// </summary>
    private bool UpdateChildState(Transform trans)
    {
        if (trans.childCount == 0)
        {
            return false;
        }
        Transform child = trans.GetChild(trans.childCount - 1);
        if (child.gameObject.activeSelf)
        {
            child.GetComponent<UIBaseView>()?.OnChangedToTop();
            return true;
        }
        return false;
    }

    /// <summary>
    /// Reads a descriptor of ';'-separated entries, each either a bare name or name?params. Params
    /// are stored on each named view through SetOpenParams, loading the view if needed, and then
    /// one view is shown.
    /// </summary>
    public static void ShowViewWithParams(string descriptor)
    {
        if (string.IsNullOrEmpty(descriptor))
        {
            return;
        }

        string showViewName = null;
        foreach (string UIInfo in descriptor.Split(';'))
        {
            string[] splitedRootNodeValue = UIInfo.Split('?');

            switch (splitedRootNodeValue.Length)
            {
                // A bare name always replaces the name to show, so a later bare entry wins:
                // "Bag;Shop?tab=2" and "Shop?tab=2;Bag" both store tab=2 on Shop and show Bag. A
                // trailing ';' adds an empty entry that sets the name to empty, and then nothing
                // is shown.
                case 1:
                    showViewName = splitedRootNodeValue[0];
                    break;

                case 2:
                    string uiname = splitedRootNodeValue[0];
                    if (BeforeOpenViewFilterChain.DoFilter(uiname))
                    {
                        // A name with params is shown only when no earlier entry set a name and no
                        // bare name follows; "Shop?tab=2" alone shows Shop.
                        if (showViewName == null)
                        {
                            showViewName = uiname;
                        }
                        // _instance is used directly here, so GetInstance must have run before.
                        UIBaseView view = _instance.GetView(uiname);
                        if (view == null)
                        {
                            view = GetInstance().LoadFormsToAllUIFormsCatch(uiname);
                        }
                        // LoadFormsToAllUIFormsCatch can return null when loading fails, so the
                        // params are set only on a loaded view.
                        if (view != null)
                        {
                            view.SetOpenParams(splitedRootNodeValue[1]);
                        }
                    }
                    break;

                // An entry with more than one '?' ends the call: nothing is shown, though params
                // set by earlier entries stay on their views.
                default:
                    return;
            }
        }

        // The chosen name passes the filter chain again inside ShowView; if every entry was
        // filtered out the name is still null, and ShowView returns null.
        ShowView(showViewName);
    }

}

/// <summary>
/// Root of the JSON config: Canvas holds one reference resolution per orientation, Prefabs one
/// entry per view.
/// </summary>
[System.Serializable]
[Skip]
public class ViewManagerData
{
    [SerializeField]
    public ViewManagerCanvasData Canvas;

    [SerializeField]
    public List<ViewManagerPrefabsData> Prefabs;
}

[System.Serializable]
[Skip]
public class ViewManagerPrefabsData
{
    [SerializeField]
    public string EditorInfo;

    /// <summary>
    /// Key for ShowView and for both path maps; Init requires it to be unique.
    /// </summary>
    [SerializeField]
    public string Name;

    [SerializeField]
    public bool IsCached;

    [SerializeField]
    public int Order;

    /// <summary>
    /// Pool paths passed to GameObjectPool.Allocate, Vertical in portrait and Horizontal in
    /// landscape.
    /// </summary>
    [SerializeField]
    public string Vertical;

    [SerializeField]
    public string Horizontal;
}

[System.Serializable]
[Skip]
public class ViewManagerCanvasData
{
    [SerializeField]
    public ViewManagerReferenceResolutionData Vertical;

    [SerializeField]
    public ViewManagerReferenceResolutionData Horizontal;
}

[System.Serializable]
[Skip]
public class ViewManagerReferenceResolutionData
{
    /// <summary>
    /// Read as [width, height]; SetReferenceResolution uses the first two entries.
    /// </summary>
    [SerializeField]
    public int[] ReferenceResolution;
}
