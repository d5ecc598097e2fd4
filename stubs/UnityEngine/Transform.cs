// Stand-in for Unity's Transform and RectTransform: the hierarchy (parent, children, sibling order, Find), position/rotation/scale computed through it, and the RectTransform layout (anchors, pivot, sizeDelta, rect, corners).
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public enum Space
    {
        World = 0,
        Self = 1,
    }

    public class Transform : Component, IEnumerable
    {
        internal Transform m_Parent;
        internal readonly List<Transform> m_Children = new List<Transform>();
        internal Vector3 m_LocalPosition;
        internal Quaternion m_LocalRotation = Quaternion.identity;
        internal Vector3 m_LocalScale = Vector3.one;

        protected Transform()
        {
        }

        // ---- hierarchy ----

        /// <summary>Setting it is SetParent(value), keeping the world position.</summary>
        public Transform parent
        {
            get => m_Parent;
            set => SetParent(value, true);
        }

        public Transform root
        {
            get
            {
                var t = this;
                while (t.m_Parent != null)
                {
                    t = t.m_Parent;
                }
                return t;
            }
        }

        public int childCount => m_Children.Count;

        public Transform GetChild(int index)
        {
            if (index < 0 || index >= m_Children.Count)
            {
                throw new UnityException("Transform child out of bounds");
            }
            return m_Children[index];
        }

        public void SetParent(Transform parent) => SetParent(parent, true);

        /// <summary>
        /// Moves the transform under parent (null: to the root), as the last child. With worldPositionStays the world
        /// position, rotation and scale are kept, otherwise the local ones. Activation changes run OnEnable/OnDisable.
        /// </summary>
        public void SetParent(Transform parent, bool worldPositionStays)
        {
            if (parent is null && m_Parent is null)
            {
                return;
            }
            if (parent == this || (parent != null && parent.IsChildOf(this)))
            {
                Debug.LogError("Cannot set the parent of a transform to itself or to one of its children.");
                return;
            }
            Vector3 worldPosition = position;
            Quaternion worldRotation = rotation;
            Vector3 worldScale = lossyScale;
            Lifecycle.ChangeHierarchy(this, () =>
            {
                m_Parent?.m_Children.Remove(this);
                m_Parent = parent;
                parent?.m_Children.Add(this);
                if (worldPositionStays)
                {
                    position = worldPosition;
                    rotation = worldRotation;
                    m_LocalScale = parent == null ? worldScale : Divide(worldScale, parent.lossyScale);
                }
            });
            var subtree = new List<GameObject>();
            Lifecycle.CollectSubtree(this, subtree);
            foreach (var go in subtree)
            {
                foreach (var c in go.m_Components.ToArray())
                {
                    if (c is MonoBehaviour mb && mb.m_Awoken && !mb.m_Destroyed)
                    {
                        Lifecycle.Send(mb, "OnTransformParentChanged");
                    }
                }
            }
        }

        public bool IsChildOf(Transform parent)
        {
            for (var t = this; t != null; t = t.m_Parent)
            {
                if (t == parent)
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>A child by name, or by a path of names separated by '/'; inactive children are found too.</summary>
        public Transform Find(string n)
        {
            var current = this;
            foreach (var part in n.Split('/'))
            {
                Transform next = null;
                foreach (var child in current.m_Children)
                {
                    if (child.name == part)
                    {
                        next = child;
                        break;
                    }
                }
                if (next == null)
                {
                    return null;
                }
                current = next;
            }
            return current;
        }

        /// <summary>
        /// For a root transform this stub always gives 0, while Unity gives its index among the
        /// scene's root objects.
        /// </summary>
        public int GetSiblingIndex() => m_Parent != null ? m_Parent.m_Children.IndexOf(this) : 0;

        public void SetSiblingIndex(int index)
        {
            // A root transform is left where it is in this stub, while Unity moves it within the
            // scene's list of root objects.
            if (m_Parent == null)
            {
                return;
            }
            var siblings = m_Parent.m_Children;
            siblings.Remove(this);
            if (index < 0)
            {
                index = 0;
            }
            if (index > siblings.Count)
            {
                index = siblings.Count;
            }
            siblings.Insert(index, this);
        }

        public void SetAsFirstSibling() => SetSiblingIndex(0);

        public void SetAsLastSibling() => SetSiblingIndex(int.MaxValue);

        // ---- position, rotation, scale ----

        public Vector3 localPosition
        {
            get => m_LocalPosition;
            set => m_LocalPosition = value;
        }

        public Quaternion localRotation
        {
            get => m_LocalRotation;
            set => m_LocalRotation = value;
        }

        public Vector3 localScale
        {
            get => m_LocalScale;
            set => m_LocalScale = value;
        }

        public Vector3 position
        {
            get
            {
                if (m_Parent == null)
                {
                    SyncRoot();
                    return m_LocalPosition;
                }
                return m_Parent.TransformPoint(m_LocalPosition);
            }
            set => m_LocalPosition = m_Parent == null ? value : m_Parent.InverseTransformPoint(value);
        }

        public Quaternion rotation
        {
            get
            {
                if (m_Parent == null)
                {
                    SyncRoot();
                    return m_LocalRotation;
                }
                return m_Parent.rotation * m_LocalRotation;
            }
            set => m_LocalRotation = m_Parent == null ? value : Quaternion.Inverse(m_Parent.rotation) * value;
        }

        public Vector3 lossyScale
        {
            get
            {
                if (m_Parent == null)
                {
                    SyncRoot();
                    return m_LocalScale;
                }
                return Vector3.Scale(m_Parent.lossyScale, m_LocalScale);
            }
        }

        /// <summary>A root transform that follows something else (a screen-space canvas follows the screen) updates itself here.</summary>
        internal virtual void SyncRoot()
        {
        }

        public Vector3 forward
        {
            get => rotation * Vector3.forward;
            set => rotation = Quaternion.LookRotation(value);
        }

        public Vector3 right
        {
            get => rotation * Vector3.right;
            set => rotation = Quaternion.FromToRotation(Vector3.right, value);
        }

        public Vector3 up
        {
            get => rotation * Vector3.up;
            set => rotation = Quaternion.FromToRotation(Vector3.up, value);
        }

        public Vector3 eulerAngles
        {
            get => rotation.eulerAngles;
            set => rotation = Quaternion.Euler(value);
        }

        public Vector3 localEulerAngles
        {
            get => m_LocalRotation.eulerAngles;
            set => m_LocalRotation = Quaternion.Euler(value);
        }

        public void Translate(Vector3 translation) => Translate(translation, Space.Self);

        public void Translate(Vector3 translation, Space relativeTo)
        {
            position += relativeTo == Space.World ? translation : TransformDirection(translation);
        }

        public void Translate(float x, float y, float z) => Translate(new Vector3(x, y, z), Space.Self);

        public void Rotate(Vector3 eulers) => Rotate(eulers, Space.Self);

        public void Rotate(Vector3 eulers, Space relativeTo)
        {
            var q = Quaternion.Euler(eulers);
            if (relativeTo == Space.Self)
            {
                m_LocalRotation = m_LocalRotation * q;
            }
            else
            {
                rotation = q * rotation;
            }
        }

        public void Rotate(float xAngle, float yAngle, float zAngle) => Rotate(new Vector3(xAngle, yAngle, zAngle), Space.Self);

        public void Rotate(Vector3 axis, float angle) => Rotate(axis, angle, Space.Self);

        public void Rotate(Vector3 axis, float angle, Space relativeTo)
        {
            if (relativeTo == Space.Self)
            {
                m_LocalRotation = m_LocalRotation * Quaternion.AngleAxis(angle, axis);
            }
            else
            {
                rotation = Quaternion.AngleAxis(angle, axis) * rotation;
            }
        }

        public void LookAt(Transform target) => LookAt(target.position, Vector3.up);

        public void LookAt(Vector3 worldPosition) => LookAt(worldPosition, Vector3.up);

        /// <summary>Turns the forward (z) axis toward the point, keeping up as close to worldUp as possible.</summary>
        public void LookAt(Vector3 worldPosition, Vector3 worldUp)
        {
            var direction = worldPosition - position;
            if (direction.sqrMagnitude > Mathf.Epsilon)
            {
                rotation = Quaternion.LookRotation(direction, worldUp);
            }
        }

        public Vector3 TransformDirection(Vector3 direction) => rotation * direction;

        public Vector3 TransformVector(Vector3 vector)
        {
            if (m_Parent == null)
            {
                SyncRoot();
            }
            var v = m_LocalRotation * Vector3.Scale(m_LocalScale, vector);
            return m_Parent == null ? v : m_Parent.TransformVector(v);
        }

        public Vector3 InverseTransformVector(Vector3 vector)
        {
            if (m_Parent == null)
            {
                SyncRoot();
            }
            var v = m_Parent == null ? vector : m_Parent.InverseTransformVector(vector);
            return Divide(Quaternion.Inverse(m_LocalRotation) * v, m_LocalScale);
        }

        /// <summary>
        /// The enumerator walks a copy of the child list taken when enumeration starts, so children
        /// reparented or reordered during a foreach are still visited once each. Unity's enumerator
        /// reads the live list by index, so removing a child mid-loop there skips the next one.
        /// </summary>
        public IEnumerator GetEnumerator() => m_Children.ToArray().GetEnumerator();

        public Vector3 TransformPoint(Vector3 position)
        {
            if (m_Parent == null)
            {
                SyncRoot();
            }
            var p = m_LocalPosition + m_LocalRotation * Vector3.Scale(m_LocalScale, position);
            return m_Parent == null ? p : m_Parent.TransformPoint(p);
        }

        public Vector3 InverseTransformPoint(Vector3 position)
        {
            if (m_Parent == null)
            {
                SyncRoot();
            }
            var p = m_Parent == null ? position : m_Parent.InverseTransformPoint(position);
            return Divide(Quaternion.Inverse(m_LocalRotation) * (p - m_LocalPosition), m_LocalScale);
        }

        /// <summary>Copies the local values of another transform (Instantiate); RectTransform extends it with its own values.</summary>
        internal virtual void CopyLocalValuesFrom(Transform source)
        {
            m_LocalPosition = source.m_LocalPosition;
            m_LocalRotation = source.m_LocalRotation;
            m_LocalScale = source.m_LocalScale;
        }

        internal static Vector3 Divide(Vector3 a, Vector3 b)
        {
            return new Vector3(b.x != 0f ? a.x / b.x : 0f, b.y != 0f ? a.y / b.y : 0f, b.z != 0f ? a.z / b.z : 0f);
        }
    }

    /// <summary>
    /// Every GameObject's transform is a RectTransform. The rectangle is computed as in Unity from the parent's rect:
    /// size = sizeDelta + (anchorMax - anchorMin) * parentSize, and the pivot sits at the anchor reference point plus
    /// anchoredPosition. localPosition is what is stored (anchoredPosition is derived from it), so setting the anchors
    /// or the pivot keeps anchoredPosition, as in Unity. A root transform's parent size is zero. The root of a
    /// screen-space Canvas follows the screen as in Unity: its size is Screen.width/height divided by the canvas'
    /// scaleFactor; in overlay mode (or camera mode without a camera) world units are screen pixels, in camera mode
    /// it fills the camera's view at planeDistance.
    /// </summary>
    public sealed class RectTransform : Transform
    {
        public enum Edge
        {
            Left = 0,
            Right = 1,
            Top = 2,
            Bottom = 3,
        }

        private Vector2 m_AnchorMin = new Vector2(0.5f, 0.5f);
        private Vector2 m_AnchorMax = new Vector2(0.5f, 0.5f);
        private Vector2 m_SizeDelta = new Vector2(100f, 100f);
        private Vector2 m_Pivot = new Vector2(0.5f, 0.5f);

        internal RectTransform()
        {
        }

        /// <summary>The size of the parent's rect (zero at the root).</summary>
        private Vector2 ParentSize => m_Parent is RectTransform parentRect ? parentRect.rect.size : Vector2.zero;

        /// <summary>The parent's rect in its local space (zero size at the root).</summary>
        private Rect ParentRect => m_Parent is RectTransform parentRect ? parentRect.rect : new Rect(Vector2.zero, Vector2.zero);

        private Vector2 AnchorReference
        {
            get
            {
                if (m_Parent == null)
                {
                    SyncRoot();
                }
                var pr = ParentRect;
                var anchor = new Vector2(
                    m_AnchorMin.x + (m_AnchorMax.x - m_AnchorMin.x) * m_Pivot.x,
                    m_AnchorMin.y + (m_AnchorMax.y - m_AnchorMin.y) * m_Pivot.y);
                return new Vector2(pr.x + pr.width * anchor.x, pr.y + pr.height * anchor.y);
            }
        }

        /// <summary>The Canvas on this object, if any (set by Canvas when it is added).</summary>
        internal Canvas m_Canvas;

        internal override void SyncRoot()
        {
            var canvas = m_Canvas;
            if (m_Parent != null || canvas is null || canvas.m_Destroyed || canvas.renderMode == RenderMode.WorldSpace)
            {
                return;
            }
            float s = canvas.scaleFactor > 0f ? canvas.scaleFactor : 1f;
            float w = Screen.width;
            float h = Screen.height;
            var size = new Vector2(w / s, h / s);
            var before = m_SizeDelta;
            m_AnchorMin = Vector2.zero;
            m_AnchorMax = Vector2.zero;
            m_SizeDelta = size;
            var cam = canvas.renderMode == RenderMode.ScreenSpaceCamera ? canvas.worldCamera : null;
            if (cam is null || cam.m_Destroyed)
            {
                m_LocalRotation = Quaternion.identity;
                m_LocalScale = new Vector3(s, s, s);
                m_LocalPosition = new Vector3(m_Pivot.x * w, m_Pivot.y * h, 0f);
            }
            else
            {
                float distance = canvas.planeDistance;
                float visibleHeight = cam.orthographic
                    ? 2f * cam.orthographicSize
                    : 2f * distance * (float)Math.Tan(cam.fieldOfView * Mathf.Deg2Rad / 2f);
                float scale = h > 0f ? visibleHeight * s / h : 1f;
                var camTransform = cam.transform;
                var rotation = camTransform.rotation;
                var center = camTransform.position + rotation * new Vector3(0f, 0f, distance);
                var pivotOffset = new Vector3((m_Pivot.x - 0.5f) * size.x * scale, (m_Pivot.y - 0.5f) * size.y * scale, 0f);
                m_LocalRotation = rotation;
                m_LocalScale = new Vector3(scale, scale, scale);
                m_LocalPosition = center + rotation * pivotOffset;
            }
            if (before != size && !m_InSync)
            {
                m_InSync = true;
                try
                {
                    SendDimensionsChanged(this);
                }
                finally
                {
                    m_InSync = false;
                }
            }
        }

        private bool m_InSync;

        public Rect rect
        {
            get
            {
                SyncRoot();
                var parentSize = ParentSize;
                var size = new Vector2(
                    m_SizeDelta.x + (m_AnchorMax.x - m_AnchorMin.x) * parentSize.x,
                    m_SizeDelta.y + (m_AnchorMax.y - m_AnchorMin.y) * parentSize.y);
                return new Rect(-m_Pivot.x * size.x, -m_Pivot.y * size.y, size.x, size.y);
            }
        }

        public Vector2 anchoredPosition
        {
            get
            {
                var reference = AnchorReference;
                return new Vector2(m_LocalPosition.x - reference.x, m_LocalPosition.y - reference.y);
            }
            set
            {
                var reference = AnchorReference;
                m_LocalPosition = new Vector3(reference.x + value.x, reference.y + value.y, m_LocalPosition.z);
            }
        }

        public Vector2 anchorMin
        {
            get => m_AnchorMin;
            set => ChangeLayout(() => m_AnchorMin = value);
        }

        public Vector2 anchorMax
        {
            get => m_AnchorMax;
            set => ChangeLayout(() => m_AnchorMax = value);
        }

        public Vector2 sizeDelta
        {
            get => m_SizeDelta;
            set => ChangeLayout(() => m_SizeDelta = value);
        }

        public Vector2 pivot
        {
            get => m_Pivot;
            set => ChangeLayout(() => m_Pivot = value);
        }

        public Vector2 offsetMin
        {
            get => anchoredPosition - Vector2.Scale(m_SizeDelta, m_Pivot);
            set
            {
                var offset = value - offsetMin;
                var position = anchoredPosition;
                ChangeLayout(() => m_SizeDelta -= offset);
                anchoredPosition = position + Vector2.Scale(offset, Vector2.one - m_Pivot);
            }
        }

        public Vector2 offsetMax
        {
            get => anchoredPosition + Vector2.Scale(m_SizeDelta, Vector2.one - m_Pivot);
            set
            {
                var offset = value - offsetMax;
                var position = anchoredPosition;
                ChangeLayout(() => m_SizeDelta += offset);
                anchoredPosition = position + Vector2.Scale(offset, m_Pivot);
            }
        }

        /// <summary>Anchors the rect to one edge of the parent, inset from it, with the given size along that axis.</summary>
        public void SetInsetAndSizeFromParentEdge(Edge edge, float inset, float size)
        {
            int axis = edge == Edge.Top || edge == Edge.Bottom ? 1 : 0;
            bool end = edge == Edge.Top || edge == Edge.Right;
            float anchorValue = end ? 1f : 0f;
            var position = anchoredPosition;
            ChangeLayout(() =>
            {
                m_AnchorMin[axis] = anchorValue;
                m_AnchorMax[axis] = anchorValue;
                m_SizeDelta[axis] = size;
            });
            position[axis] = end ? -inset - size * (1f - m_Pivot[axis]) : inset + size * m_Pivot[axis];
            anchoredPosition = position;
        }

        /// <summary>Corners in local space: bottom-left, top-left, top-right, bottom-right.</summary>
        public void GetLocalCorners(Vector3[] fourCornersArray)
        {
            if (fourCornersArray == null || fourCornersArray.Length < 4)
            {
                Debug.LogError("Calling GetLocalCorners with an array that is null or has less than 4 elements.");
                return;
            }
            var r = rect;
            fourCornersArray[0] = new Vector3(r.xMin, r.yMin, 0f);
            fourCornersArray[1] = new Vector3(r.xMin, r.yMax, 0f);
            fourCornersArray[2] = new Vector3(r.xMax, r.yMax, 0f);
            fourCornersArray[3] = new Vector3(r.xMax, r.yMin, 0f);
        }

        /// <summary>Corners in world space: bottom-left, top-left, top-right, bottom-right.</summary>
        public void GetWorldCorners(Vector3[] fourCornersArray)
        {
            if (fourCornersArray == null || fourCornersArray.Length < 4)
            {
                Debug.LogError("Calling GetWorldCorners with an array that is null or has less than 4 elements.");
                return;
            }
            GetLocalCorners(fourCornersArray);
            for (int i = 0; i < 4; i++)
            {
                fourCornersArray[i] = TransformPoint(fourCornersArray[i]);
            }
        }

        internal override void CopyLocalValuesFrom(Transform source)
        {
            base.CopyLocalValuesFrom(source);
            if (source is RectTransform r)
            {
                m_AnchorMin = r.m_AnchorMin;
                m_AnchorMax = r.m_AnchorMax;
                m_SizeDelta = r.m_SizeDelta;
                m_Pivot = r.m_Pivot;
            }
        }

        /// <summary>
        /// Applies a change to the layout values keeping anchoredPosition, and sends OnRectTransformDimensionsChange
        /// to this object's behaviours (and the stretched children's) when the rect's size changed.
        /// </summary>
        private void ChangeLayout(Action change)
        {
            var position = anchoredPosition;
            var before = rect.size;
            change();
            anchoredPosition = position;
            if (rect.size != before)
            {
                SendDimensionsChanged(this);
            }
        }

        private static void SendDimensionsChanged(RectTransform rt)
        {
            var go = rt.m_GameObject;
            if (go == null)
            {
                return;
            }
            foreach (var c in go.m_Components.ToArray())
            {
                if (c is MonoBehaviour mb && mb.m_Awoken && !mb.m_Destroyed && mb.isActiveAndEnabled)
                {
                    Lifecycle.Send(mb, "OnRectTransformDimensionsChange");
                }
            }
            foreach (var child in rt.m_Children.ToArray())
            {
                if (child is RectTransform childRect && childRect.m_AnchorMin != childRect.m_AnchorMax)
                {
                    SendDimensionsChanged(childRect);
                }
            }
        }
    }
}
