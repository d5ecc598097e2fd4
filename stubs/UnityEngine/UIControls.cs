// Stands in for part of the Unity engine: the UnityEngine.UI controls (Selectable, Button, Toggle, ToggleGroup, Slider, Scrollbar, ScrollRect, InputField, Dropdown).
//
// The controls hold their values and raise their events as Unity's do. Test-facing use:
//   button.onClick.Invoke(), or a click: ExecuteEvents.Execute(button.gameObject, new PointerEventData(EventSystem.current),
//     ExecuteEvents.pointerClickHandler) (runs onClick only if the button is active, enabled and interactable);
//   toggle.isOn = true raises onValueChanged(true) and turns the other toggles of its group off (each raising its own);
//   toggle.SetIsOnWithoutNotify(v) changes the value (and the group) with no event; a click flips isOn;
//   slider.value / scrollbar.value / dropdown.value / inputField.text raise onValueChanged when the value changes;
//   inputField.ActivateInputField() then DeactivateInputField() (or a deselect) raises onEndEdit(text).
// Nothing is drawn: the visual state transitions (tints, fades, check marks) are left out.
using System;
using System.Collections.Generic;
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    /// <summary>
    /// Base of the controls: interactable (also refused by a CanvasGroup up the hierarchy with interactable off),
    /// targetGraphic (found on the GameObject in Awake, as Unity does, else a blank child Image), and selection:
    /// a left press on an interactable control makes it the EventSystem's selected object.
    /// </summary>
    [DisallowMultipleComponent]
    public class Selectable : UIBehaviour, IPointerDownHandler, ISelectHandler, IDeselectHandler
    {
        [SerializeField]
        private bool m_Interactable = true;

        // Graphic is abstract, so the placeholder filling leaves it null; Awake fills it.
        [SerializeField]
        private Graphic m_TargetGraphic;

        protected Selectable()
        {
        }

        public Graphic targetGraphic
        {
            get => m_TargetGraphic;
            set => m_TargetGraphic = value;
        }

        /// <summary>Turning it off deselects the object if it is the EventSystem's selection.</summary>
        public bool interactable
        {
            get => m_Interactable;
            set
            {
                m_Interactable = value;
                var eventSystem = EventSystem.currentIfAny;
                if (!value && eventSystem != null && eventSystem.currentSelectedGameObject == gameObject)
                {
                    eventSystem.SetSelectedGameObject(null);
                }
            }
        }

        /// <summary>interactable, and no enabled CanvasGroup up the hierarchy (to one with ignoreParentGroups) refuses interaction.</summary>
        public virtual bool IsInteractable()
        {
            if (!m_Interactable)
            {
                return false;
            }
            for (var t = transform; t != null; t = t.parent)
            {
                var group = t.GetComponent<CanvasGroup>();
                if (group != null && group.enabled)
                {
                    if (!group.interactable)
                    {
                        return false;
                    }
                    if (group.ignoreParentGroups)
                    {
                        break;
                    }
                }
            }
            return true;
        }

        protected override void Awake()
        {
            base.Awake();
            if (m_TargetGraphic == null)
            {
                m_TargetGraphic = GetComponent<Graphic>() ?? UIPlaceholder.Child<Image>(this, "Target Graphic");
            }
        }

        public virtual void OnPointerDown(PointerEventData eventData)
        {
            var eventSystem = EventSystem.currentIfAny;
            if (eventData.button == PointerEventData.InputButton.Left && IsInteractable() && eventSystem != null)
            {
                eventSystem.SetSelectedGameObject(gameObject, eventData);
            }
        }

        public virtual void OnSelect(BaseEventData eventData)
        {
        }

        public virtual void OnDeselect(BaseEventData eventData)
        {
        }
    }

    /// <summary>onClick runs on a left click while the button is active, enabled and interactable.</summary>
    public class Button : Selectable, IPointerClickHandler
    {
        [Serializable]
        public class ButtonClickedEvent : UnityEvent
        {
        }

        [SerializeField]
        private ButtonClickedEvent m_OnClick = new ButtonClickedEvent();

        protected Button()
        {
        }

        public ButtonClickedEvent onClick
        {
            get => m_OnClick;
            set => m_OnClick = value;
        }

        private void Press()
        {
            if (!IsActive() || !IsInteractable())
            {
                return;
            }
            m_OnClick.Invoke();
        }

        public virtual void OnPointerClick(PointerEventData eventData)
        {
            if (eventData.button != PointerEventData.InputButton.Left)
            {
                return;
            }
            Press();
        }
    }

    /// <summary>
    /// isOn raises onValueChanged when it changes; in an active group, turning a toggle on turns the others off,
    /// and the last one on cannot be turned off unless the group allows switching off. A click flips isOn.
    /// </summary>
    public class Toggle : Selectable, IPointerClickHandler
    {
        [Serializable]
        public class ToggleEvent : UnityEvent<bool>
        {
        }

        /// <summary>The check mark (null unless set).</summary>
        public Graphic graphic;

        [SerializeField]
        private OptionalRef<ToggleGroup> m_Group;

        public ToggleEvent onValueChanged = new ToggleEvent();

        [SerializeField]
        private bool m_IsOn;

        protected Toggle()
        {
        }

        public ToggleGroup group
        {
            get => m_Group.value;
            set
            {
                SetToggleGroup(value, true);
            }
        }

        public bool isOn
        {
            get => m_IsOn;
            set => Set(value);
        }

        public void SetIsOnWithoutNotify(bool value) => Set(value, false);

        protected override void OnEnable()
        {
            base.OnEnable();
            SetToggleGroup(m_Group.value, false);
        }

        protected override void OnDisable()
        {
            SetToggleGroup(null, false);
            base.OnDisable();
        }

        private void SetToggleGroup(ToggleGroup newGroup, bool setMemberValue)
        {
            if (m_Group.value != null)
            {
                m_Group.value.UnregisterToggle(this);
            }
            if (setMemberValue)
            {
                m_Group.value = newGroup;
            }
            if (newGroup != null && IsActive())
            {
                newGroup.RegisterToggle(this);
            }
            if (newGroup != null && isOn && IsActive())
            {
                newGroup.NotifyToggleOn(this);
            }
        }

        private void Set(bool value, bool sendCallback = true)
        {
            if (m_IsOn == value)
            {
                return;
            }
            m_IsOn = value;
            var g = m_Group.value;
            if (g != null && g.isActiveAndEnabled && IsActive())
            {
                if (m_IsOn || (!g.AnyTogglesOn() && !g.allowSwitchOff))
                {
                    m_IsOn = true;
                    g.NotifyToggleOn(this, sendCallback);
                }
            }
            if (sendCallback)
            {
                onValueChanged.Invoke(m_IsOn);
            }
        }

        public virtual void OnPointerClick(PointerEventData eventData)
        {
            if (eventData.button == PointerEventData.InputButton.Left && IsActive() && IsInteractable())
            {
                isOn = !isOn;
            }
        }
    }

    /// <summary>Keeps at most one of its toggles on (and at least one unless allowSwitchOff).</summary>
    [DisallowMultipleComponent]
    public class ToggleGroup : UIBehaviour
    {
        [SerializeField]
        private bool m_AllowSwitchOff;

        protected List<Toggle> m_Toggles = new List<Toggle>();

        protected ToggleGroup()
        {
        }

        public bool allowSwitchOff
        {
            get => m_AllowSwitchOff;
            set => m_AllowSwitchOff = value;
        }

        protected override void Start()
        {
            EnsureValidState();
            base.Start();
        }

        protected override void OnEnable()
        {
            EnsureValidState();
            base.OnEnable();
        }

        private void ValidateToggleIsInGroup(Toggle toggle)
        {
            if (toggle == null || !m_Toggles.Contains(toggle))
            {
                throw new ArgumentException($"Toggle {toggle} is not part of ToggleGroup {this}");
            }
        }

        /// <summary>Turns the group's other toggles off (with or without their events).</summary>
        public void NotifyToggleOn(Toggle toggle, bool sendCallback = true)
        {
            ValidateToggleIsInGroup(toggle);
            foreach (var other in m_Toggles.ToArray())
            {
                if (other == toggle)
                {
                    continue;
                }
                if (sendCallback)
                {
                    other.isOn = false;
                }
                else
                {
                    other.SetIsOnWithoutNotify(false);
                }
            }
        }

        public void UnregisterToggle(Toggle toggle) => m_Toggles.Remove(toggle);

        public void RegisterToggle(Toggle toggle)
        {
            if (!m_Toggles.Contains(toggle))
            {
                m_Toggles.Add(toggle);
            }
        }

        /// <summary>Without allowSwitchOff, turns the first toggle on if none is; keeps only the first of several on.</summary>
        public void EnsureValidState()
        {
            if (!allowSwitchOff && !AnyTogglesOn() && m_Toggles.Count != 0)
            {
                m_Toggles[0].isOn = true;
                NotifyToggleOn(m_Toggles[0]);
            }
            var active = new List<Toggle>(ActiveToggles());
            for (int i = 1; i < active.Count; i++)
            {
                active[i].isOn = false;
            }
        }

        public bool AnyTogglesOn() => m_Toggles.Find(x => x.isOn) != null;

        public IEnumerable<Toggle> ActiveToggles() => m_Toggles.FindAll(x => x.isOn);
    }

    /// <summary>value stays within [minValue, maxValue] (rounded with wholeNumbers); a change raises onValueChanged.</summary>
    public class Slider : Selectable
    {
        [Serializable]
        public class SliderEvent : UnityEvent<float>
        {
        }

        [SerializeField]
        private float m_MinValue;

        [SerializeField]
        private float m_MaxValue = 1f;

        [SerializeField]
        private bool m_WholeNumbers;

        [SerializeField]
        protected float m_Value;

        [SerializeField]
        private SliderEvent m_OnValueChanged = new SliderEvent();

        protected Slider()
        {
        }

        /// <summary>Changing a bound re-clamps the value (raising onValueChanged if that changes it).</summary>
        public float minValue
        {
            get => m_MinValue;
            set
            {
                m_MinValue = value;
                Set(m_Value);
            }
        }

        public float maxValue
        {
            get => m_MaxValue;
            set
            {
                m_MaxValue = value;
                Set(m_Value);
            }
        }

        public bool wholeNumbers
        {
            get => m_WholeNumbers;
            set
            {
                m_WholeNumbers = value;
                Set(m_Value);
            }
        }

        public virtual float value
        {
            get => m_WholeNumbers ? Mathf.Round(m_Value) : m_Value;
            set => Set(value);
        }

        public virtual void SetValueWithoutNotify(float input) => Set(input, false);

        public SliderEvent onValueChanged
        {
            get => m_OnValueChanged;
            set => m_OnValueChanged = value;
        }

        protected override void OnEnable()
        {
            base.OnEnable();
            Set(m_Value, false);
        }

        protected virtual void Set(float input, bool sendCallback = true)
        {
            float newValue = Mathf.Clamp(input, m_MinValue, m_MaxValue);
            if (m_WholeNumbers)
            {
                newValue = Mathf.Round(newValue);
            }
            if (m_Value == newValue)
            {
                return;
            }
            m_Value = newValue;
            if (sendCallback)
            {
                m_OnValueChanged.Invoke(newValue);
            }
        }
    }

    /// <summary>value raises onValueChanged when it changes (not clamped, as in Unity); size is clamped to [0, 1].</summary>
    public class Scrollbar : Selectable
    {
        [Serializable]
        public class ScrollEvent : UnityEvent<float>
        {
        }

        [SerializeField]
        private float m_Value;

        [SerializeField]
        private float m_Size = 0.2f;

        [SerializeField]
        private ScrollEvent m_OnValueChanged = new ScrollEvent();

        protected Scrollbar()
        {
        }

        public float value
        {
            get => m_Value;
            set => Set(value);
        }

        public virtual void SetValueWithoutNotify(float input) => Set(input, false);

        public float size
        {
            get => m_Size;
            set => m_Size = Mathf.Clamp01(value);
        }

        public ScrollEvent onValueChanged
        {
            get => m_OnValueChanged;
            set => m_OnValueChanged = value;
        }

        private void Set(float input, bool sendCallback = true)
        {
            if (m_Value == input)
            {
                return;
            }
            m_Value = input;
            if (sendCallback)
            {
                m_OnValueChanged.Invoke(input);
            }
        }
    }

    /// <summary>
    /// Holds the scroll position as normalized values, kept within [0, 1] (the content is not moved). Setting it
    /// updates the scrollbars (without their events) and the change is raised through onValueChanged in the next
    /// LateUpdate, as Unity does; a scrollbar's value sets the position. It takes the drags under it, so dragging
    /// in a list does not click what was pressed.
    /// </summary>
    [RequireComponent(typeof(RectTransform))]
    public class ScrollRect : UIBehaviour, IBeginDragHandler, IEndDragHandler, IDragHandler
    {
        [Serializable]
        public class ScrollRectEvent : UnityEvent<Vector2>
        {
        }

        [SerializeField]
        private RectTransform m_Content;

        [SerializeField]
        private Scrollbar m_HorizontalScrollbar;

        [SerializeField]
        private Scrollbar m_VerticalScrollbar;

        [SerializeField]
        private ScrollRectEvent m_OnValueChanged = new ScrollRectEvent();

        [SerializeField]
        private Vector2 m_NormalizedPosition = new Vector2(0f, 1f);

        private Vector2 m_PrevNormalizedPosition = new Vector2(0f, 1f);
        private Scrollbar m_ListenedHorizontal;
        private Scrollbar m_ListenedVertical;

        protected ScrollRect()
        {
        }

        public RectTransform content
        {
            get => m_Content;
            set => m_Content = value;
        }

        public Scrollbar horizontalScrollbar
        {
            get => m_HorizontalScrollbar;
            set
            {
                m_HorizontalScrollbar = value;
                ListenToScrollbars();
            }
        }

        public Scrollbar verticalScrollbar
        {
            get => m_VerticalScrollbar;
            set
            {
                m_VerticalScrollbar = value;
                ListenToScrollbars();
            }
        }

        public ScrollRectEvent onValueChanged
        {
            get => m_OnValueChanged;
            set => m_OnValueChanged = value;
        }

        public float verticalNormalizedPosition
        {
            get => m_NormalizedPosition.y;
            set => SetNormalizedPosition(value, 1);
        }

        private void SetHorizontalNormalizedPosition(float value) => SetNormalizedPosition(value, 0);

        private void SetVerticalNormalizedPosition(float value) => SetNormalizedPosition(value, 1);

        /// <summary>axis 0 is horizontal, 1 vertical.</summary>
        protected virtual void SetNormalizedPosition(float value, int axis)
        {
            value = Mathf.Clamp01(value);
            var bar = axis == 0 ? m_HorizontalScrollbar : m_VerticalScrollbar;
            m_NormalizedPosition = axis == 0 ? new Vector2(value, m_NormalizedPosition.y) : new Vector2(m_NormalizedPosition.x, value);
            if (bar != null)
            {
                bar.SetValueWithoutNotify(value);
            }
        }

        protected override void OnEnable()
        {
            base.OnEnable();
            ListenToScrollbars();
        }

        protected override void OnDisable()
        {
            StopListening();
            base.OnDisable();
        }

        private void ListenToScrollbars()
        {
            StopListening();
            if (!IsActive())
            {
                return;
            }
            m_ListenedHorizontal = m_HorizontalScrollbar;
            m_ListenedVertical = m_VerticalScrollbar;
            m_ListenedHorizontal?.onValueChanged.AddListener(SetHorizontalNormalizedPosition);
            m_ListenedVertical?.onValueChanged.AddListener(SetVerticalNormalizedPosition);
        }

        private void StopListening()
        {
            m_ListenedHorizontal?.onValueChanged.RemoveListener(SetHorizontalNormalizedPosition);
            m_ListenedVertical?.onValueChanged.RemoveListener(SetVerticalNormalizedPosition);
            m_ListenedHorizontal = null;
            m_ListenedVertical = null;
        }

        protected virtual void LateUpdate()
        {
            if (m_NormalizedPosition != m_PrevNormalizedPosition)
            {
                m_PrevNormalizedPosition = m_NormalizedPosition;
                m_OnValueChanged.Invoke(m_NormalizedPosition);
            }
        }

        public virtual void OnBeginDrag(PointerEventData eventData)
        {
        }

        public virtual void OnDrag(PointerEventData eventData)
        {
        }

        public virtual void OnEndDrag(PointerEventData eventData)
        {
        }
    }

    /// <summary>
    /// text (never null; cut to characterLimit; line breaks and tabs removed on a single line) raises
    /// onValueChanged when it changes and is shown on textComponent, with the placeholder shown while it is empty.
    /// caretPosition stays within the text. Focus: ActivateInputField (or a click or a select) focuses;
    /// DeactivateInputField (or a deselect, or disabling) ends the edit and raises onEndEdit(text). Keys are not read.
    /// </summary>
    public class InputField : Selectable, IPointerClickHandler
    {
        public enum LineType
        {
            SingleLine,
            MultiLineSubmit,
            MultiLineNewline,
        }

        [Serializable]
        public class SubmitEvent : UnityEvent<string>
        {
        }

        [Serializable]
        public class OnChangeEvent : UnityEvent<string>
        {
        }

        [SerializeField]
        protected Text m_TextComponent;

        // Graphic is abstract, so the placeholder filling leaves it null; Awake gives a blank child Text.
        [SerializeField]
        protected Graphic m_Placeholder;

        [SerializeField]
        private LineType m_LineType = LineType.SingleLine;

        [SerializeField]
        private int m_CharacterLimit;

        [SerializeField]
        private SubmitEvent m_OnEndEdit = new SubmitEvent();

        [SerializeField]
        private OnChangeEvent m_OnValueChanged = new OnChangeEvent();

        [SerializeField]
        protected string m_Text = string.Empty;

        private bool m_AllowInput;
        private int m_CaretPosition;

        protected InputField()
        {
        }

        public string text
        {
            get => m_Text;
            set => SetText(value, true);
        }

        public Text textComponent
        {
            get => m_TextComponent;
            set => m_TextComponent = value;
        }

        public Graphic placeholder
        {
            get => m_Placeholder;
            set => m_Placeholder = value;
        }

        public bool isFocused => m_AllowInput;

        /// <summary>0 is no limit; setting it does not cut the current text (the next text set is cut), as in Unity.</summary>
        public int characterLimit
        {
            get => m_CharacterLimit;
            set => m_CharacterLimit = Math.Max(0, value);
        }

        public SubmitEvent onEndEdit
        {
            get => m_OnEndEdit;
            set => m_OnEndEdit = value;
        }

        public OnChangeEvent onValueChanged
        {
            get => m_OnValueChanged;
            set => m_OnValueChanged = value;
        }

        public int caretPosition
        {
            get => m_CaretPosition;
            set => m_CaretPosition = Mathf.Clamp(value, 0, m_Text.Length);
        }

        protected override void Awake()
        {
            base.Awake();
            if (m_Placeholder == null)
            {
                m_Placeholder = UIPlaceholder.Child<Text>(this, "Placeholder");
            }
        }

        protected override void OnEnable()
        {
            base.OnEnable();
            UpdateLabel();
        }

        protected override void OnDisable()
        {
            DeactivateInputField();
            base.OnDisable();
        }

        private void SetText(string value, bool sendCallback)
        {
            value = (value ?? string.Empty).Replace("\0", string.Empty);
            if (m_LineType == LineType.SingleLine)
            {
                value = value.Replace("\n", string.Empty).Replace("\t", string.Empty);
            }
            if (m_CharacterLimit > 0 && value.Length > m_CharacterLimit)
            {
                value = value.Substring(0, m_CharacterLimit);
            }
            if (m_Text == value)
            {
                return;
            }
            m_Text = value;
            m_CaretPosition = Math.Min(m_CaretPosition, m_Text.Length);
            if (sendCallback)
            {
                m_OnValueChanged.Invoke(m_Text);
            }
            UpdateLabel();
        }

        private void UpdateLabel()
        {
            if (m_Placeholder != null)
            {
                m_Placeholder.enabled = m_Text.Length == 0;
            }
            if (m_TextComponent != null)
            {
                m_TextComponent.text = m_Text;
            }
        }

        /// <summary>Focuses the field (if it is active and interactable).</summary>
        public void ActivateInputField()
        {
            if (IsActive() && IsInteractable())
            {
                m_AllowInput = true;
            }
        }

        /// <summary>Ends the edit: onEndEdit(text) runs if the field was focused.</summary>
        public void DeactivateInputField()
        {
            if (!m_AllowInput)
            {
                return;
            }
            m_AllowInput = false;
            if (IsInteractable())
            {
                m_OnEndEdit.Invoke(m_Text);
                m_CaretPosition = 0;
            }
        }

        public override void OnSelect(BaseEventData eventData) => ActivateInputField();

        public override void OnDeselect(BaseEventData eventData) => DeactivateInputField();

        public virtual void OnPointerClick(PointerEventData eventData)
        {
            if (eventData.button == PointerEventData.InputButton.Left)
            {
                ActivateInputField();
            }
        }
    }

    /// <summary>
    /// value is an index into options, clamped; setting it raises onValueChanged, except when it is the current
    /// value or there are no options (so a value past the end, clamped to the current one, raises it again, as in
    /// Unity). The chosen option's text is shown on captionText at Start and on each change.
    /// </summary>
    [RequireComponent(typeof(RectTransform))]
    public class Dropdown : Selectable
    {
        [Serializable]
        public class OptionData
        {
            [SerializeField]
            private string m_Text;

            [SerializeField]
            private Sprite m_Image;

            public OptionData()
            {
            }

            public OptionData(string text)
            {
                m_Text = text;
            }

            public OptionData(Sprite image)
            {
                m_Image = image;
            }

            public OptionData(string text, Sprite image)
            {
                m_Text = text;
                m_Image = image;
            }

            public string text
            {
                get => m_Text;
                set => m_Text = value;
            }

            public Sprite image
            {
                get => m_Image;
                set => m_Image = value;
            }
        }

        [Serializable]
        public class DropdownEvent : UnityEvent<int>
        {
        }

        [SerializeField]
        private Text m_CaptionText;

        [SerializeField]
        private int m_Value;

        [SerializeField]
        private List<OptionData> m_Options = new List<OptionData>();

        [SerializeField]
        private DropdownEvent m_OnValueChanged = new DropdownEvent();

        protected Dropdown()
        {
        }

        public Text captionText
        {
            get => m_CaptionText;
            set => m_CaptionText = value;
        }

        public List<OptionData> options
        {
            get => m_Options;
            set
            {
                m_Options = value;
                RefreshShownValue();
            }
        }

        public DropdownEvent onValueChanged
        {
            get => m_OnValueChanged;
            set => m_OnValueChanged = value;
        }

        public int value
        {
            get => m_Value;
            set => Set(value, true);
        }

        public void SetValueWithoutNotify(int input) => Set(input, false);

        private void Set(int value, bool sendCallback)
        {
            if (value == m_Value || m_Options.Count == 0)
            {
                return;
            }
            m_Value = Mathf.Clamp(value, 0, m_Options.Count - 1);
            RefreshShownValue();
            if (sendCallback)
            {
                m_OnValueChanged.Invoke(m_Value);
            }
        }

        protected override void Start()
        {
            base.Start();
            RefreshShownValue();
        }

        public void RefreshShownValue()
        {
            if (m_CaptionText != null)
            {
                var data = m_Options.Count > 0 ? m_Options[Mathf.Clamp(m_Value, 0, m_Options.Count - 1)] : null;
                m_CaptionText.text = data?.text ?? string.Empty;
            }
        }
    }
}
