// Stands in for part of the Unity engine: UnityEngine.EventSystems (UIBehaviour, EventSystem, event data, ExecuteEvents, the handler interfaces, the mouse input module, raycasters, EventTrigger).
//
// Test-facing use: ExecuteEvents.Execute(target, new PointerEventData(EventSystem.current), ExecuteEvents.pointerClickHandler)
// calls OnPointerClick on every active and enabled component of target that implements IPointerClickHandler, as Unity
// does; that is how a click reaches a Button or Toggle. EventSystem.current is made on first use (no scene file is
// loaded, so no scene holds one); its StandaloneInputModule turns Input's mouse state (Input.SetMousePosition,
// PressMouseButton...) into pointer events each frame, hitting what the GraphicRaycasters find.
using System;
using System.Collections.Generic;
using UnityEngine.Events;

namespace UnityEngine.EventSystems
{
    /// <summary>
    /// Base of the UI components. The messages are protected virtuals, found by name and sent by the lifecycle
    /// (Awake, OnEnable, Start, OnDisable, OnDestroy) and by RectTransform (OnRectTransformDimensionsChange).
    /// </summary>
    public abstract class UIBehaviour : MonoBehaviour
    {
        protected virtual void Awake()
        {
        }

        protected virtual void OnEnable()
        {
        }

        protected virtual void Start()
        {
        }

        protected virtual void OnDisable()
        {
        }

        protected virtual void OnDestroy()
        {
        }

        protected virtual void OnRectTransformDimensionsChange()
        {
        }

        /// <summary>
        /// Unity's UIBehaviour also has IsDestroyed and the messages for transform parent, canvas
        /// group and canvas hierarchy changes. This stub has none of them.
        /// </summary>
        public virtual bool IsActive() => isActiveAndEnabled;
    }

    // ---- event data ----

    public abstract class AbstractEventData
    {
        protected bool m_Used;

        public virtual bool used => m_Used;

        public virtual void Reset() => m_Used = false;

        public virtual void Use() => m_Used = true;
    }

    public class BaseEventData : AbstractEventData
    {
        private readonly EventSystem m_EventSystem;

        public BaseEventData(EventSystem eventSystem)
        {
            m_EventSystem = eventSystem;
        }

        /// <summary>
        /// Unity's BaseEventData also has selectedObject, which reads and sets the event system's
        /// selection. This stub has only currentInputModule.
        /// </summary>
        public BaseInputModule currentInputModule => m_EventSystem != null ? m_EventSystem.currentInputModule : null;
    }

    /// <summary>One pointer's state, as the input module fills it and the handlers read it.</summary>
    public class PointerEventData : BaseEventData
    {
        public enum InputButton
        {
            Left = 0,
            Right = 1,
            Middle = 2,
        }

        private GameObject m_PointerPress;

        public List<GameObject> hovered = new List<GameObject>();

        public PointerEventData(EventSystem eventSystem) : base(eventSystem)
        {
            pointerId = -1;
            useDragThreshold = true;
        }

        public GameObject pointerEnter { get; set; }
        public GameObject lastPress { get; private set; }
        public GameObject rawPointerPress { get; set; }
        public GameObject pointerDrag { get; set; }
        public RaycastResult pointerCurrentRaycast { get; set; }
        public RaycastResult pointerPressRaycast { get; set; }
        public bool eligibleForClick { get; set; }
        public int pointerId { get; set; }
        public Vector2 position { get; set; }
        public Vector2 delta { get; set; }
        public Vector2 pressPosition { get; set; }
        public float clickTime { get; set; }
        public int clickCount { get; set; }
        public Vector2 scrollDelta { get; set; }
        public bool useDragThreshold { get; set; }
        public bool dragging { get; set; }
        public InputButton button { get; set; }

        /// <summary>Setting it remembers the previous press in lastPress, as Unity does.</summary>
        public GameObject pointerPress
        {
            get => m_PointerPress;
            set
            {
                if (m_PointerPress != value)
                {
                    lastPress = m_PointerPress;
                    m_PointerPress = value;
                }
            }
        }

        public bool IsPointerMoving() => delta.sqrMagnitude > 0f;

        public bool IsScrolling() => scrollDelta.sqrMagnitude > 0f;
    }

    /// <summary>A hit of a raycaster: the object under the pointer and where it sorts.</summary>
    public struct RaycastResult
    {
        public BaseRaycaster module;
        public float distance;
        public float index;
        public int depth;
        public int sortingLayer;
        public int sortingOrder;
        public Vector2 screenPosition;

        public GameObject gameObject { get; set; }
    }

    // ---- handler interfaces ----

    public interface IEventSystemHandler
    {
    }

    public interface IPointerEnterHandler : IEventSystemHandler
    {
        void OnPointerEnter(PointerEventData eventData);
    }

    public interface IPointerExitHandler : IEventSystemHandler
    {
        void OnPointerExit(PointerEventData eventData);
    }

    public interface IPointerDownHandler : IEventSystemHandler
    {
        void OnPointerDown(PointerEventData eventData);
    }

    public interface IPointerUpHandler : IEventSystemHandler
    {
        void OnPointerUp(PointerEventData eventData);
    }

    public interface IPointerClickHandler : IEventSystemHandler
    {
        void OnPointerClick(PointerEventData eventData);
    }

    public interface IInitializePotentialDragHandler : IEventSystemHandler
    {
        void OnInitializePotentialDrag(PointerEventData eventData);
    }

    public interface IBeginDragHandler : IEventSystemHandler
    {
        void OnBeginDrag(PointerEventData eventData);
    }

    public interface IDragHandler : IEventSystemHandler
    {
        void OnDrag(PointerEventData eventData);
    }

    public interface IEndDragHandler : IEventSystemHandler
    {
        void OnEndDrag(PointerEventData eventData);
    }

    public interface IDropHandler : IEventSystemHandler
    {
        void OnDrop(PointerEventData eventData);
    }

    public interface IScrollHandler : IEventSystemHandler
    {
        void OnScroll(PointerEventData eventData);
    }

    public interface ISelectHandler : IEventSystemHandler
    {
        void OnSelect(BaseEventData eventData);
    }

    public interface IDeselectHandler : IEventSystemHandler
    {
        void OnDeselect(BaseEventData eventData);
    }

    // ---- ExecuteEvents ----

    /// <summary>
    /// Sends an event to the components of a GameObject that implement the handler interface: only when the object
    /// is active in the hierarchy, and only to Behaviours that are active and enabled. A handler's exception is
    /// logged and the other handlers still run, as in Unity.
    /// </summary>
    public static class ExecuteEvents
    {
        public delegate void EventFunction<T1>(T1 handler, BaseEventData eventData);

        private static PointerEventData Pointer(BaseEventData data)
        {
            return data as PointerEventData ?? throw new ArgumentException($"Invalid type: {data?.GetType()} passed to event expecting {typeof(PointerEventData)}");
        }

        public static EventFunction<IPointerEnterHandler> pointerEnterHandler { get; } = (h, d) => h.OnPointerEnter(Pointer(d));
        public static EventFunction<IPointerExitHandler> pointerExitHandler { get; } = (h, d) => h.OnPointerExit(Pointer(d));
        public static EventFunction<IPointerDownHandler> pointerDownHandler { get; } = (h, d) => h.OnPointerDown(Pointer(d));
        public static EventFunction<IPointerUpHandler> pointerUpHandler { get; } = (h, d) => h.OnPointerUp(Pointer(d));
        public static EventFunction<IPointerClickHandler> pointerClickHandler { get; } = (h, d) => h.OnPointerClick(Pointer(d));
        public static EventFunction<IInitializePotentialDragHandler> initializePotentialDrag { get; } = (h, d) => h.OnInitializePotentialDrag(Pointer(d));
        public static EventFunction<IBeginDragHandler> beginDragHandler { get; } = (h, d) => h.OnBeginDrag(Pointer(d));
        public static EventFunction<IDragHandler> dragHandler { get; } = (h, d) => h.OnDrag(Pointer(d));
        public static EventFunction<IEndDragHandler> endDragHandler { get; } = (h, d) => h.OnEndDrag(Pointer(d));
        public static EventFunction<IDropHandler> dropHandler { get; } = (h, d) => h.OnDrop(Pointer(d));
        public static EventFunction<IScrollHandler> scrollHandler { get; } = (h, d) => h.OnScroll(Pointer(d));
        public static EventFunction<ISelectHandler> selectHandler { get; } = (h, d) => h.OnSelect(d);
        public static EventFunction<IDeselectHandler> deselectHandler { get; } = (h, d) => h.OnDeselect(d);

        private static List<T> Handlers<T>(GameObject go) where T : IEventSystemHandler
        {
            var handlers = new List<T>();
            if (go == null || !go.activeInHierarchy)
            {
                return handlers;
            }
            foreach (var component in go.GetComponents<Component>())
            {
                if (component is T handler && !(component is Behaviour behaviour && !behaviour.isActiveAndEnabled))
                {
                    handlers.Add(handler);
                }
            }
            return handlers;
        }

        /// <summary>Calls functor on each handler of target; true if there was at least one.</summary>
        public static bool Execute<T>(GameObject target, BaseEventData eventData, EventFunction<T> functor) where T : IEventSystemHandler
        {
            var handlers = Handlers<T>(target);
            foreach (var handler in handlers)
            {
                try
                {
                    functor(handler, eventData);
                }
                catch (Exception e)
                {
                    Debug.LogException(e);
                }
            }
            return handlers.Count > 0;
        }

        /// <summary>Executes on root, then its parents, until an object handles the event; that object is returned.</summary>
        public static GameObject ExecuteHierarchy<T>(GameObject root, BaseEventData eventData, EventFunction<T> callbackFunction) where T : IEventSystemHandler
        {
            for (var t = root == null ? null : root.transform; t != null; t = t.parent)
            {
                if (Execute(t.gameObject, eventData, callbackFunction))
                {
                    return t.gameObject;
                }
            }
            return null;
        }

        /// <summary>The first object from root upward that has a handler for T.</summary>
        public static GameObject GetEventHandler<T>(GameObject root) where T : IEventSystemHandler
        {
            for (var t = root == null ? null : root.transform; t != null; t = t.parent)
            {
                if (Handlers<T>(t.gameObject).Count > 0)
                {
                    return t.gameObject;
                }
            }
            return null;
        }
    }

    // ---- EventSystem ----

    /// <summary>
    /// The first enabled EventSystem is current. It keeps the selected object, runs its input module's Process each
    /// frame and gathers the raycasters' hits (RaycastAll, topmost first).
    /// </summary>
    public class EventSystem : UIBehaviour
    {
        private static readonly List<EventSystem> s_EventSystems = new List<EventSystem>();

        private BaseInputModule m_CurrentInputModule;
        private GameObject m_CurrentSelected;
        private bool m_SelectionGuard;

        [SerializeField]
        private int m_DragThreshold = 10;

        protected EventSystem()
        {
        }

        /// <summary>
        /// The current EventSystem. Unity's scene holds one; no scene file is loaded here, so when none is enabled
        /// one is made (a GameObject "EventSystem" kept across scene loads, with a StandaloneInputModule).
        /// </summary>
        public static EventSystem current
        {
            get
            {
                if (s_EventSystems.Count == 0 && !EngineHost.HasQuit)
                {
                    var go = new GameObject("EventSystem", typeof(EventSystem), typeof(StandaloneInputModule));
                    DontDestroyOnLoad(go);
                }
                return currentIfAny;
            }
        }

        /// <summary>The current EventSystem without making one.</summary>
        internal static EventSystem currentIfAny => s_EventSystems.Count > 0 ? s_EventSystems[0] : null;

        public int pixelDragThreshold
        {
            get => m_DragThreshold;
            set => m_DragThreshold = value;
        }

        /// <summary>The first active and enabled input module on this GameObject.</summary>
        public BaseInputModule currentInputModule
        {
            get
            {
                if (m_CurrentInputModule == null || !m_CurrentInputModule.ShouldActivateModule())
                {
                    // Unity switches modules in EventSystem.Update and calls ActivateModule on the
                    // new one. This stub switches here, when the property is read, and has no
                    // ActivateModule, so only the old module is told, through DeactivateModule.
                    var next = Array.Find(GetComponents<BaseInputModule>(), m => m.ShouldActivateModule());
                    if (next != m_CurrentInputModule)
                    {
                        if (m_CurrentInputModule != null)
                        {
                            m_CurrentInputModule.DeactivateModule();
                        }
                        m_CurrentInputModule = next;
                    }
                }
                return m_CurrentInputModule;
            }
        }

        /// <summary>
        /// Unlike Unity's EventSystem, this one has no IsPointerOverGameObject,
        /// firstSelectedGameObject, sendNavigationEvents or alreadySelecting, and current has no
        /// setter.
        /// </summary>
        public GameObject currentSelectedGameObject => m_CurrentSelected;

        /// <summary>Sends OnDeselect to the old selection and OnSelect to the new one.</summary>
        public void SetSelectedGameObject(GameObject selected, BaseEventData pointer)
        {
            if (m_SelectionGuard)
            {
                Debug.LogError("Attempting to select " + selected + "while already selecting an object.");
                return;
            }
            if (selected == m_CurrentSelected)
            {
                return;
            }
            m_SelectionGuard = true;
            try
            {
                ExecuteEvents.Execute(m_CurrentSelected, pointer, ExecuteEvents.deselectHandler);
                m_CurrentSelected = selected;
                ExecuteEvents.Execute(m_CurrentSelected, pointer, ExecuteEvents.selectHandler);
            }
            finally
            {
                m_SelectionGuard = false;
            }
        }

        public void SetSelectedGameObject(GameObject selected) => SetSelectedGameObject(selected, new BaseEventData(this));

        /// <summary>Every active raycaster's hits, sorted topmost first.</summary>
        public void RaycastAll(PointerEventData eventData, List<RaycastResult> raycastResults)
        {
            raycastResults.Clear();
            foreach (var module in BaseRaycaster.s_Raycasters.ToArray())
            {
                if (module != null && module.IsActive())
                {
                    module.Raycast(eventData, raycastResults);
                }
            }
            raycastResults.Sort(RaycastComparer);
        }

        /// <summary>Unity's order: raycaster priority, then sorting layer and order, depth in one hierarchy, distance, index.</summary>
        private static int RaycastComparer(RaycastResult lhs, RaycastResult rhs)
        {
            // Unlike Unity's comparer, this one skips the depth check between the two raycasters'
            // event cameras and skips renderOrderPriority. It also orders sorting layers by their
            // ID, where Unity uses the layer's value from SortingLayer.
            if (lhs.module != rhs.module)
            {
                int lp = lhs.module != null ? lhs.module.sortOrderPriority : 0;
                int rp = rhs.module != null ? rhs.module.sortOrderPriority : 0;
                if (lp != rp)
                {
                    return rp.CompareTo(lp);
                }
            }
            if (lhs.sortingLayer != rhs.sortingLayer)
            {
                return rhs.sortingLayer.CompareTo(lhs.sortingLayer);
            }
            if (lhs.sortingOrder != rhs.sortingOrder)
            {
                return rhs.sortingOrder.CompareTo(lhs.sortingOrder);
            }
            if (lhs.depth != rhs.depth && lhs.module != null && rhs.module != null && lhs.module.rootRaycaster == rhs.module.rootRaycaster)
            {
                return rhs.depth.CompareTo(lhs.depth);
            }
            if (lhs.distance != rhs.distance)
            {
                return lhs.distance.CompareTo(rhs.distance);
            }
            return lhs.index.CompareTo(rhs.index);
        }

        protected override void OnEnable()
        {
            base.OnEnable();
            s_EventSystems.Add(this);
        }

        protected override void OnDisable()
        {
            if (m_CurrentInputModule != null)
            {
                m_CurrentInputModule.DeactivateModule();
                m_CurrentInputModule = null;
            }
            s_EventSystems.Remove(this);
            base.OnDisable();
        }

        protected virtual void Update()
        {
            // Unity first calls UpdateModule on every input module before processing the current
            // one. This stub has no UpdateModule and touches only the current module.
            if (currentIfAny == this)
            {
                currentInputModule?.Process();
            }
        }
    }

    // ---- input ----

    /// <summary>What the input modules read: Input's mouse state.</summary>
    public class BaseInput : UIBehaviour
    {
        /// <summary>
        /// Unity's BaseInput also reports mousePresent, touches, axes, buttons and IME state. This
        /// stub exposes only these four mouse members.
        /// </summary>
        public virtual Vector2 mousePosition => Input.mousePosition;

        public virtual Vector2 mouseScrollDelta => Input.mouseScrollDelta;

        public virtual bool GetMouseButtonDown(int button) => Input.GetMouseButtonDown(button);

        public virtual bool GetMouseButtonUp(int button) => Input.GetMouseButtonUp(button);
    }

    /// <summary>Turns input into events; the EventSystem on the same GameObject calls Process each frame.</summary>
    [RequireComponent(typeof(EventSystem))]
    public abstract class BaseInputModule : UIBehaviour
    {
        [NonSerialized]
        protected List<RaycastResult> m_RaycastResultCache = new List<RaycastResult>();

        private BaseEventData m_BaseEventData;
        private BaseInput m_DefaultInput;

        /// <summary>The BaseInput of this GameObject (added on first use).</summary>
        public BaseInput input
        {
            get
            {
                if (m_DefaultInput == null)
                {
                    // Unity also lets inputOverride replace this BaseInput. This stub has no
                    // override, so the plain BaseInput on the object is always used.
                    m_DefaultInput = Array.Find(GetComponents<BaseInput>(), i => i.GetType() == typeof(BaseInput))
                        ?? gameObject.AddComponent<BaseInput>();
                }
                return m_DefaultInput;
            }
        }

        protected EventSystem eventSystem => GetComponent<EventSystem>();

        public abstract void Process();

        protected static RaycastResult FindFirstRaycast(List<RaycastResult> candidates)
        {
            return candidates.Find(c => c.gameObject != null);
        }

        protected virtual BaseEventData GetBaseEventData()
        {
            m_BaseEventData = m_BaseEventData ?? new BaseEventData(eventSystem);
            m_BaseEventData.Reset();
            return m_BaseEventData;
        }

        public virtual bool ShouldActivateModule() => enabled && gameObject.activeInHierarchy;

        public virtual void DeactivateModule()
        {
        }

        /// <summary>Sends exit to the objects the pointer left and enter to those it entered, up to their common parent.</summary>
        protected void HandlePointerExitAndEnter(PointerEventData currentPointerData, GameObject newEnterTarget)
        {
            if (newEnterTarget == null || currentPointerData.pointerEnter == null)
            {
                foreach (var hovered in currentPointerData.hovered.ToArray())
                {
                    ExecuteEvents.Execute(hovered, currentPointerData, ExecuteEvents.pointerExitHandler);
                }
                currentPointerData.hovered.Clear();
                if (newEnterTarget == null)
                {
                    currentPointerData.pointerEnter = null;
                    return;
                }
            }
            if (currentPointerData.pointerEnter == newEnterTarget)
            {
                return;
            }
            var commonRoot = FindCommonRoot(currentPointerData.pointerEnter, newEnterTarget);
            if (currentPointerData.pointerEnter != null)
            {
                for (var t = currentPointerData.pointerEnter.transform; t != null && t.gameObject != commonRoot; t = t.parent)
                {
                    ExecuteEvents.Execute(t.gameObject, currentPointerData, ExecuteEvents.pointerExitHandler);
                    currentPointerData.hovered.Remove(t.gameObject);
                }
            }
            currentPointerData.pointerEnter = newEnterTarget;
            for (var t = newEnterTarget.transform; t != null && t.gameObject != commonRoot; t = t.parent)
            {
                ExecuteEvents.Execute(t.gameObject, currentPointerData, ExecuteEvents.pointerEnterHandler);
                currentPointerData.hovered.Add(t.gameObject);
            }
        }

        protected static GameObject FindCommonRoot(GameObject g1, GameObject g2)
        {
            if (g1 == null || g2 == null)
            {
                return null;
            }
            for (var t1 = g1.transform; t1 != null; t1 = t1.parent)
            {
                if (g2.transform.IsChildOf(t1))
                {
                    return t1.gameObject;
                }
            }
            return null;
        }
    }

    /// <summary>
    /// The mouse module: each frame it raycasts at BaseInput.mousePosition and sends enter/exit, down, up, click,
    /// begin drag/drag/end drag, drop and scroll for the left button, and selects what is pressed, as Unity's does.
    /// </summary>
    public class StandaloneInputModule : BaseInputModule
    {
        private PointerEventData m_Pointer;

        protected StandaloneInputModule()
        {
        }

        public override void DeactivateModule()
        {
            if (m_Pointer != null)
            {
                HandlePointerExitAndEnter(m_Pointer, null);
                m_Pointer = null;
            }
            eventSystem?.SetSelectedGameObject(null, GetBaseEventData());
        }

        public override void Process()
        {
            // Unity's StandaloneInputModule also sends the selected object's update event and
            // handles touches. It also handles the right and middle mouse buttons and the Move,
            // Submit and Cancel navigation events, and it skips input while the application is
            // unfocused. This stub processes only the left mouse button.
            var position = input.mousePosition;
            bool first = m_Pointer == null;
            var data = m_Pointer = m_Pointer ?? new PointerEventData(eventSystem);
            data.Reset();
            data.delta = first ? Vector2.zero : position - data.position;
            data.position = position;
            data.scrollDelta = input.mouseScrollDelta;
            data.button = PointerEventData.InputButton.Left;
            eventSystem.RaycastAll(data, m_RaycastResultCache);
            data.pointerCurrentRaycast = FindFirstRaycast(m_RaycastResultCache);
            m_RaycastResultCache.Clear();

            ProcessPress(data, input.GetMouseButtonDown(0), input.GetMouseButtonUp(0));
            HandlePointerExitAndEnter(data, data.pointerCurrentRaycast.gameObject);
            ProcessDrag(data);
            if (data.IsScrolling())
            {
                var scrollHandler = ExecuteEvents.GetEventHandler<IScrollHandler>(data.pointerCurrentRaycast.gameObject);
                ExecuteEvents.ExecuteHierarchy(scrollHandler, data, ExecuteEvents.scrollHandler);
            }
        }

        private void ProcessPress(PointerEventData pointerEvent, bool pressed, bool released)
        {
            var currentOverGo = pointerEvent.pointerCurrentRaycast.gameObject;
            if (pressed)
            {
                pointerEvent.eligibleForClick = true;
                pointerEvent.delta = Vector2.zero;
                pointerEvent.dragging = false;
                pointerEvent.useDragThreshold = true;
                pointerEvent.pressPosition = pointerEvent.position;
                pointerEvent.pointerPressRaycast = pointerEvent.pointerCurrentRaycast;
                if (ExecuteEvents.GetEventHandler<ISelectHandler>(currentOverGo) != eventSystem.currentSelectedGameObject)
                {
                    eventSystem.SetSelectedGameObject(null, pointerEvent);
                }

                var newPressed = ExecuteEvents.ExecuteHierarchy(currentOverGo, pointerEvent, ExecuteEvents.pointerDownHandler)
                    ?? ExecuteEvents.GetEventHandler<IPointerClickHandler>(currentOverGo);
                float time = Time.unscaledTime;
                pointerEvent.clickCount = newPressed == pointerEvent.lastPress && time - pointerEvent.clickTime < 0.3f ? pointerEvent.clickCount + 1 : 1;
                pointerEvent.clickTime = time;
                pointerEvent.pointerPress = newPressed;
                pointerEvent.rawPointerPress = currentOverGo;
                pointerEvent.pointerDrag = ExecuteEvents.GetEventHandler<IDragHandler>(currentOverGo);
                ExecuteEvents.Execute(pointerEvent.pointerDrag, pointerEvent, ExecuteEvents.initializePotentialDrag);
            }
            if (released)
            {
                ExecuteEvents.Execute(pointerEvent.pointerPress, pointerEvent, ExecuteEvents.pointerUpHandler);
                var pointerUpHandler = ExecuteEvents.GetEventHandler<IPointerClickHandler>(currentOverGo);
                if (pointerEvent.pointerPress != null && pointerEvent.pointerPress == pointerUpHandler && pointerEvent.eligibleForClick)
                {
                    ExecuteEvents.Execute(pointerEvent.pointerPress, pointerEvent, ExecuteEvents.pointerClickHandler);
                }
                else if (pointerEvent.pointerDrag != null && pointerEvent.dragging)
                {
                    ExecuteEvents.ExecuteHierarchy(currentOverGo, pointerEvent, ExecuteEvents.dropHandler);
                }
                pointerEvent.eligibleForClick = false;
                pointerEvent.pointerPress = null;
                pointerEvent.rawPointerPress = null;
                if (pointerEvent.pointerDrag != null && pointerEvent.dragging)
                {
                    ExecuteEvents.Execute(pointerEvent.pointerDrag, pointerEvent, ExecuteEvents.endDragHandler);
                }
                pointerEvent.dragging = false;
                pointerEvent.pointerDrag = null;
            }
        }

        /// <summary>Begin drag past the drag threshold, then drag; a drag cancels the pending click.</summary>
        private void ProcessDrag(PointerEventData pointerEvent)
        {
            // Unity also returns here while Cursor.lockState is Locked. This stub starts and
            // continues drags whatever the cursor lock is.
            if (!pointerEvent.IsPointerMoving() || pointerEvent.pointerDrag == null)
            {
                return;
            }
            if (!pointerEvent.dragging)
            {
                float threshold = eventSystem.pixelDragThreshold;
                if (!pointerEvent.useDragThreshold || (pointerEvent.pressPosition - pointerEvent.position).sqrMagnitude >= threshold * threshold)
                {
                    ExecuteEvents.Execute(pointerEvent.pointerDrag, pointerEvent, ExecuteEvents.beginDragHandler);
                    pointerEvent.dragging = true;
                }
            }
            if (pointerEvent.dragging)
            {
                if (pointerEvent.pointerPress != pointerEvent.pointerDrag)
                {
                    ExecuteEvents.Execute(pointerEvent.pointerPress, pointerEvent, ExecuteEvents.pointerUpHandler);
                    pointerEvent.eligibleForClick = false;
                    pointerEvent.pointerPress = null;
                    pointerEvent.rawPointerPress = null;
                }
                ExecuteEvents.Execute(pointerEvent.pointerDrag, pointerEvent, ExecuteEvents.dragHandler);
            }
        }
    }

    // ---- raycasters ----

    /// <summary>A source of pointer hits (GraphicRaycaster for the UI); the enabled raycasters are what RaycastAll asks.</summary>
    public abstract class BaseRaycaster : UIBehaviour
    {
        internal static readonly List<BaseRaycaster> s_Raycasters = new List<BaseRaycaster>();

        public abstract void Raycast(PointerEventData eventData, List<RaycastResult> resultAppendList);

        public abstract Camera eventCamera { get; }

        public virtual int sortOrderPriority => int.MinValue;

        /// <summary>The top raycaster of this hierarchy (nested canvases sort within their root's).</summary>
        public BaseRaycaster rootRaycaster
        {
            get
            {
                BaseRaycaster root = this;
                for (var t = transform.parent; t != null; t = t.parent)
                {
                    root = t.GetComponent<BaseRaycaster>() ?? root;
                }
                return root;
            }
        }

        protected override void OnEnable()
        {
            base.OnEnable();
            s_Raycasters.Add(this);
        }

        protected override void OnDisable()
        {
            s_Raycasters.Remove(this);
            base.OnDisable();
        }
    }

    // ---- EventTrigger ----

    public enum EventTriggerType
    {
        PointerEnter = 0,
        PointerExit = 1,
        PointerDown = 2,
        PointerUp = 3,
        PointerClick = 4,
        Drag = 5,
        Drop = 6,
        Scroll = 7,
        /// <summary>
        /// Values 8, 11, 15 and 16, which Unity uses for UpdateSelected, Move, Submit and Cancel,
        /// are not defined in this stub.
        /// </summary>
        Select = 9,
        Deselect = 10,
        InitializePotentialDrag = 12,
        BeginDrag = 13,
        EndDrag = 14,
    }

    /// <summary>Receives the events and calls the callbacks of the entries registered for their type.</summary>
    public class EventTrigger : MonoBehaviour,
        IPointerEnterHandler, IPointerExitHandler, IPointerDownHandler, IPointerUpHandler, IPointerClickHandler,
        IInitializePotentialDragHandler, IBeginDragHandler, IDragHandler, IEndDragHandler, IDropHandler, IScrollHandler,
        ISelectHandler, IDeselectHandler
    {
        [Serializable]
        public class TriggerEvent : UnityEvent<BaseEventData>
        {
        }

        [Serializable]
        public class Entry
        {
            public EventTriggerType eventID = EventTriggerType.PointerClick;
            public TriggerEvent callback = new TriggerEvent();
        }

        [SerializeField]
        private List<Entry> m_Delegates = new List<Entry>();

        protected EventTrigger()
        {
        }

        public List<Entry> triggers
        {
            get => m_Delegates;
            set => m_Delegates = value;
        }

        /// <summary>
        /// Unity's EventTrigger also implements the update-selected, move, submit and cancel
        /// handlers. This stub does not, so its entries can only react to the event types listed in
        /// EventTriggerType.
        /// </summary>
        private void Execute(EventTriggerType id, BaseEventData eventData)
        {
            foreach (var entry in m_Delegates.ToArray())
            {
                if (entry.eventID == id)
                {
                    entry.callback?.Invoke(eventData);
                }
            }
        }

        public virtual void OnPointerEnter(PointerEventData eventData) => Execute(EventTriggerType.PointerEnter, eventData);
        public virtual void OnPointerExit(PointerEventData eventData) => Execute(EventTriggerType.PointerExit, eventData);
        public virtual void OnDrag(PointerEventData eventData) => Execute(EventTriggerType.Drag, eventData);
        public virtual void OnDrop(PointerEventData eventData) => Execute(EventTriggerType.Drop, eventData);
        public virtual void OnPointerDown(PointerEventData eventData) => Execute(EventTriggerType.PointerDown, eventData);
        public virtual void OnPointerUp(PointerEventData eventData) => Execute(EventTriggerType.PointerUp, eventData);
        public virtual void OnPointerClick(PointerEventData eventData) => Execute(EventTriggerType.PointerClick, eventData);
        public virtual void OnSelect(BaseEventData eventData) => Execute(EventTriggerType.Select, eventData);
        public virtual void OnDeselect(BaseEventData eventData) => Execute(EventTriggerType.Deselect, eventData);
        public virtual void OnScroll(PointerEventData eventData) => Execute(EventTriggerType.Scroll, eventData);
        public virtual void OnInitializePotentialDrag(PointerEventData eventData) => Execute(EventTriggerType.InitializePotentialDrag, eventData);
        public virtual void OnBeginDrag(PointerEventData eventData) => Execute(EventTriggerType.BeginDrag, eventData);
        public virtual void OnEndDrag(PointerEventData eventData) => Execute(EventTriggerType.EndDrag, eventData);
    }
}
