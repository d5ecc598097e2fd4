/*
 * Draws an overlay that covers this graphic's rect except for a rectangular hole around a target
 * RectTransform, and filters pointer input through that hole. SetTarget stores the target, an
 * optional effect target and a click mode, then refreshes at once. Update repeats the refresh
 * every frame. Each refresh measures the target's bounds in this graphic's local space and marks
 * the mesh dirty only when they change, and OnPopulateMesh then builds the frame around the hole.
 * When CanRaycast is on, presses and clicks inside the target are passed by PassEvent to the UI
 * underneath, and clicks raise OnClickEvent or OnClickNotTargetEvent. Bounds are measured only
 * after Awake has cached this object's RectTransform.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace UnityEngine.UI
{
    /// <summary>
    /// 高亮蒙版
    /// </summary>
    public class GuideHighlightMask : MaskableGraphic, IPointerClickHandler, IPointerDownHandler, IPointerUpHandler
    {
        /// <summary>
        /// 目标大小
        /// </summary>
        Vector3 _targetMin = Vector3.zero;

        /// <summary>
        /// The hole's corners in this graphic's local space; when both are zero, OnPopulateMesh
        /// draws an unbroken full rect.
        /// </summary>
        Vector3 _targetMax = Vector3.zero;

        bool _canRefresh = true;

        /// <summary>
        /// 点击事件
        /// </summary>
        public event System.Action OnClickEvent;

        public event System.Action OnClickNotTargetEvent;

        [SerializeField]
        bool m_CanRaycast = false;

        bool m_keyDown = false;

        /// <summary>
        /// When on, pointer down, up and click inside the target are forwarded to the UI below;
        /// when off, every click on the mask raises OnClickEvent.
        /// </summary>
        public bool CanRaycast
        {
            get
            {
                return m_CanRaycast;
            }
            set
            {
                m_CanRaycast = value;
                m_keyDown = false;
            }
        }

        [SerializeField]
        private GameObject m_Effect;

        /// <summary>
        /// 指向物体
        /// </summary>
        [SerializeField]
        RectTransform _target;

        /// <summary>
        /// This object's RectTransform, assigned in Awake; the target's bounds are measured
        /// relative to it.
        /// </summary>
        Transform _cacheTrans = null;

        /// <summary>
        /// Sets where m_Effect is placed and, when _allowClickOtherUI is set, which clicks inside
        /// the target count as OnClickEvent.
        /// </summary>
        Transform _effectTarget = null;

        bool _allowClickOtherUI = false;
        /// <summary>
        /// 设置目标
        /// </summary>
        /// <param name="target"></param>
        public void SetTarget(RectTransform target, Transform effectTarget, bool allowClickOtherUI)
        {
            _canRefresh = true;
            _target = target;

            _effectTarget = effectTarget;

            _allowClickOtherUI = allowClickOtherUI;

            // Refreshing here applies the new target immediately, without waiting for the next
            // Update.
            _RefreshView();
        }

        /// <summary>
        /// 设置目标
        /// </summary>
        void _SetTarget(Vector3 tarMin, Vector3 tarMax)
        {
            // Update calls this every frame, so unchanged bounds return early and the mesh is not
            // rebuilt while the target stays still.
            if (tarMin == _targetMin && tarMax == _targetMax)
            {
                return;
            }
            _targetMin = tarMin;
            _targetMax = tarMax;

            SetAllDirty();
        }

        /// <summary>
        /// 刷新显示
        /// </summary>
        void _RefreshView()
        {
            _canRefresh = false;

            // With no target, zeroed bounds make OnPopulateMesh fall back to the full rect.
            if (null == _target)
            {
                _SetTarget(Vector3.zero, Vector3.zero);
                SetAllDirty();
                return;
            }

            // Before Awake no bounds can be measured, so the previous hole is kept.
            if (_cacheTrans == null)

            {
                return;
            }

            // The bounds are in _cacheTrans's local space, the same space as the vertex positions
            // in OnPopulateMesh.
            Bounds bounds = RectTransformUtility.CalculateRelativeRectTransformBounds(_cacheTrans, _target);
            _SetTarget(bounds.min, bounds.max);

            if (m_Effect != null)
            {
                // The effect follows the target unless a separate effect target was given.
                if (_effectTarget == null)
                {
                    m_Effect.transform.position = _target.transform.position;
                }
                else
                {
                    m_Effect.transform.position = _effectTarget.position;
                }
            }

        }

        /// <summary>
        /// 填充mesh
        /// </summary>
        /// <param name="vh"></param>
        protected override void OnPopulateMesh(VertexHelper vh)
        {
            //未指定目标时，全屏
            if (_targetMin == Vector3.zero && _targetMax == Vector3.zero)
            {
                base.OnPopulateMesh(vh);
                return;
            }

            vh.Clear();

            UIVertex vertex = UIVertex.simpleVert;
            vertex.color = color;

            Vector2 pivot = rectTransform.pivot;
            Rect rect = rectTransform.rect;
            // These are the outer edges relative to the pivot. For example, a width of 1920 with
            // pivot x 0.5 gives left -960 and right 960.
            float left = -pivot.x * rect.width;
            float bottom = -pivot.y * rect.height;
            float right = (1 - pivot.x) * rect.width;
            float top = (1 - pivot.y) * rect.height;

            //1
            vertex.position = new Vector3(left, top);
            vh.AddVert(vertex);

            //2
            vertex.position = new Vector3(right, top);
            vh.AddVert(vertex);

            //3
            vertex.position = new Vector3(right, bottom);
            vh.AddVert(vertex);

            //4
            vertex.position = new Vector3(left, bottom);
            vh.AddVert(vertex);

            //5
            vertex.position = new Vector3(_targetMin.x, _targetMax.y);
            vh.AddVert(vertex);

            //6
            vertex.position = new Vector3(_targetMax.x, _targetMax.y);
            vh.AddVert(vertex);

            //7
            vertex.position = new Vector3(_targetMax.x, _targetMin.y);
            vh.AddVert(vertex);

            //8
            vertex.position = new Vector3(_targetMin.x, _targetMin.y);
            vh.AddVert(vertex);

            // Each pair of triangles fills one band between an outer edge and the matching hole
            // edge, in the order top, right, bottom, left. The hole itself gets no triangles and
            // so is not drawn.
            vh.AddTriangle(4, 0, 1);
            vh.AddTriangle(4, 1, 5);

            vh.AddTriangle(5, 1, 2);
            vh.AddTriangle(5, 2, 6);

            vh.AddTriangle(6, 2, 3);
            vh.AddTriangle(6, 3, 7);

            vh.AddTriangle(7, 3, 0);
            vh.AddTriangle(7, 0, 4);
        }

        protected override void Awake()
        {
            base.Awake();
            _cacheTrans = GetComponent<RectTransform>();
        }

        private void Update()
        {
            // Re-measuring every frame keeps the hole on a moving target; _SetTarget skips the
            // rebuild when nothing moved.
            _canRefresh = true;
            _RefreshView();
        }

        public void OnPointerClick(PointerEventData eventData)
        {
            if(m_CanRaycast)
            {
                // The point is read from the current input module and tested against _target using
                // Camera.main.
                var mousePosition = UnityEngine.EventSystems.EventSystem.current.currentInputModule.input.mousePosition;
                if(UnityEngine.RectTransformUtility.RectangleContainsScreenPoint(_target, mousePosition,Camera.main))
                {
                    // In this mode, with an effect target, only clicks inside the effect target
                    // raise OnClickEvent. Other clicks inside _target raise OnClickNotTargetEvent
                    // instead.
                    if(_allowClickOtherUI)
                    {
                        // 如果有别的目标点击 不算点击事件
                        if(_effectTarget == null)
                        {
                            OnClickEvent?.Invoke();
                        }else if(RectTransformUtility.RectangleContainsScreenPoint(_effectTarget.GetComponent<RectTransform>(), mousePosition,Camera.main))
                        {
                            OnClickEvent?.Invoke();
                        }
                        else
                        {
                            OnClickNotTargetEvent?.Invoke();
                        }
                    }else 
                    {
                        OnClickEvent?.Invoke();
                    }

                    // The click is then forwarded to the UI under the mask. Clicks outside the
                    // target raise nothing while raycasting is on.
                    PassEvent(eventData, ExecuteEvents.pointerClickHandler);
                    return;
                }
            } else {
                    OnClickEvent?.Invoke();
            }
        }

        public void OnPointerDown(PointerEventData eventData)
        {
            if (m_CanRaycast)
            {
                var mousePosition = UnityEngine.EventSystems.EventSystem.current.currentInputModule.input.mousePosition;
                if (UnityEngine.RectTransformUtility.RectangleContainsScreenPoint(_target, mousePosition, Camera.main))
                {
                    // Presses and releases are forwarded under the same target test as clicks, so
                    // the control beneath sees a matching down and up.
                    PassEvent(eventData, ExecuteEvents.pointerDownHandler);
                }
            }
        }

        public void OnPointerUp(PointerEventData eventData)
        {
            if (m_CanRaycast)
            {
                var mousePosition = UnityEngine.EventSystems.EventSystem.current.currentInputModule.input.mousePosition;
                if (UnityEngine.RectTransformUtility.RectangleContainsScreenPoint(_target, mousePosition, Camera.main))
                {
                    PassEvent(eventData, ExecuteEvents.pointerUpHandler);
                }
            }
        }

        void PassEvent<T>(PointerEventData data, ExecuteEvents.EventFunction<T> function)
        where T : IEventSystemHandler
        {
            // RaycastAll returns hits sorted front to back. The loop skips the hit matching the
            // event's current raycast object and takes only the first other one. From that object
            // it walks up its parents to the first one with a component of type T and runs the
            // handler there. If no parent has such a component, nothing is sent.
            var results = new System.Collections.Generic.List<RaycastResult>();
            EventSystem.current.RaycastAll(data, results);

            var eventCurrentRaycast = data.pointerCurrentRaycast.gameObject;

            for (int i = 0; i < results.Count; ++i)
            {
                if (eventCurrentRaycast != results[i].gameObject)
                {
                    Transform trans = results[i].gameObject.transform;

                    for (; trans != null; trans = trans.transform.parent)
                    {
                        if (null != trans.GetComponent<T>())
                        {
                            break;
                        }
                    }

                    if (trans != null)
                    {
                        ExecuteEvents.Execute<T>(trans.gameObject, data, function);
                    }
                    break;
                }
            }
            return;
        }
    }
}
