// Stand-in for part of the Unity engine: the UI's engine side (Canvas, CanvasGroup, CanvasRenderer, UIVertex, Font, TextAnchor, ICanvasRaycastFilter) and RectTransformUtility's hit tests, computed for real.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public enum RenderMode
    {
        ScreenSpaceOverlay = 0,
        ScreenSpaceCamera = 1,
        WorldSpace = 2,
    }

    public enum TextAnchor
    {
        UpperLeft = 0,
        UpperCenter = 1,
        UpperRight = 2,
        MiddleLeft = 3,
        MiddleCenter = 4,
        MiddleRight = 5,
        LowerLeft = 6,
        LowerCenter = 7,
        LowerRight = 8,
    }

    /// <summary>Lets a UI element refuse a raycast at a screen point.</summary>
    public interface ICanvasRaycastFilter
    {
        bool IsRaycastLocationValid(Vector2 sp, Camera eventCamera);
    }

    /// <summary>
    /// A root Canvas in a screen-space mode places its RectTransform over the screen (see RectTransform); a nested
    /// canvas is laid out like any RectTransform. Nothing is drawn.
    /// </summary>
    public sealed class Canvas : Behaviour
    {
        private float m_ScaleFactor = 1f;

        public RenderMode renderMode { get; set; } = RenderMode.ScreenSpaceOverlay;
        public Camera worldCamera { get; set; }
        public float planeDistance { get; set; } = 100f;
        public bool overrideSorting { get; set; }
        public int sortingOrder { get; set; }
        public int sortingLayerID { get; set; }
        public string sortingLayerName { get; set; } = "Default";
        public int targetDisplay { get; set; }
        public float referencePixelsPerUnit { get; set; } = 100f;
        public Rect pixelRect => new Rect(0f, 0f, Screen.width, Screen.height);

        /// <summary>The UI scale (a CanvasScaler sets it); a root screen-space canvas is the screen size divided by it.</summary>
        public float scaleFactor
        {
            get => m_ScaleFactor;
            set => m_ScaleFactor = value > 0f ? value : 1f;
        }

        public bool isRootCanvas => ParentCanvas() == null;

        private Canvas ParentCanvas()
        {
            var parent = transform != null ? transform.parent : null;
            return parent != null ? parent.GetComponentInParent<Canvas>(true) : null;
        }

        internal override void OnAttached()
        {
            if (transform is RectTransform rt)
            {
                rt.m_Canvas = this;
            }
        }

        public static Material GetDefaultCanvasMaterial() => s_DefaultMaterial ?? (s_DefaultMaterial = new Material(Shader.Find("UI/Default")));

        private static Material s_DefaultMaterial;
    }

    /// <summary>Holds alpha/interactable/blocksRaycasts; the UI reads them up the hierarchy.</summary>
    public sealed class CanvasGroup : Behaviour, ICanvasRaycastFilter
    {
        public float alpha { get; set; } = 1f;
        public bool interactable { get; set; } = true;
        public bool blocksRaycasts { get; set; } = true;
        public bool ignoreParentGroups { get; set; }

        public bool IsRaycastLocationValid(Vector2 sp, Camera eventCamera) => blocksRaycasts;
    }

    /// <summary>What a UI element would send to the renderer: colour, alpha, materials, the mesh; held, not drawn.</summary>
    public sealed class CanvasRenderer : Component
    {
        private Color m_Color = Color.white;
        private readonly List<Material> m_Materials = new List<Material>();
        private Texture m_Texture;

        private static void Resize(List<Material> list, int count)
        {
            while (list.Count > count)
            {
                list.RemoveAt(list.Count - 1);
            }
            while (list.Count < count)
            {
                list.Add(null);
            }
        }

        public void SetColor(Color color) => m_Color = color;
        public Color GetColor() => m_Color;

        public void SetMaterial(Material material, int index)
        {
            if (index >= m_Materials.Count)
            {
                Resize(m_Materials, index + 1);
            }
            m_Materials[index] = material;
        }

        public void SetMaterial(Material material, Texture texture)
        {
            SetMaterial(material, 0);
            SetTexture(texture);
        }

        public Material GetMaterial() => GetMaterial(0);
        public Material GetMaterial(int index) => index >= 0 && index < m_Materials.Count ? m_Materials[index] : null;

        public void SetTexture(Texture texture) => m_Texture = texture;

        public void Clear()
        {
            m_Texture = null;
            m_Materials.Clear();
        }
    }

    /// <summary>One vertex of a UI mesh.</summary>
    public struct UIVertex
    {
        public Vector3 position;
        public Vector3 normal;
        public Vector4 tangent;
        public Color32 color;
        public Vector4 uv0;
        public Vector4 uv1;
        public Vector4 uv2;
        public Vector4 uv3;

        private static readonly Color32 s_DefaultColor = new Color32(255, 255, 255, 255);
        private static readonly Vector4 s_DefaultTangent = new Vector4(1f, 0f, 0f, -1f);

        /// <summary>A vertex at the origin, white, facing back (-z), as Unity's.</summary>
        public static UIVertex simpleVert = new UIVertex
        {
            position = Vector3.zero,
            normal = Vector3.back,
            tangent = s_DefaultTangent,
            color = s_DefaultColor,
            uv0 = Vector4.zero,
            uv1 = Vector4.zero,
            uv2 = Vector4.zero,
            uv3 = Vector4.zero,
        };
    }

    /// <summary>A font, by name only (no glyphs are rendered; bundles load .ttf/.otf entries as fonts).</summary>
    public sealed class Font : Object
    {
        public Font()
        {
        }

        public Font(string name)
        {
            this.name = name;
        }
    }

    /// <summary>
    /// Hit tests and conversions between screen points and RectTransforms. With a null camera the point is taken as
    /// world coordinates of an overlay canvas (world units are screen pixels); with a camera, the ray through the
    /// point meets the rect's plane.
    /// </summary>
    public static class RectTransformUtility
    {
        public static bool RectangleContainsScreenPoint(RectTransform rect, Vector2 screenPoint) => RectangleContainsScreenPoint(rect, screenPoint, null);

        public static bool RectangleContainsScreenPoint(RectTransform rect, Vector2 screenPoint, Camera cam)
        {
            if (rect == null)
            {
                return false;
            }
            if (!ScreenPointToLocalPointInRectangle(rect, screenPoint, cam, out var local))
            {
                return false;
            }
            var r = rect.rect;
            return local.x >= r.xMin && local.x <= r.xMax && local.y >= r.yMin && local.y <= r.yMax;
        }

        public static bool ScreenPointToWorldPointInRectangle(RectTransform rect, Vector2 screenPoint, Camera cam, out Vector3 worldPoint)
        {
            worldPoint = Vector2.zero;
            if (rect == null)
            {
                return false;
            }
            var ray = ScreenPointToRay(cam, screenPoint);
            var plane = new Plane(rect.rotation * Vector3.back, rect.position);
            float vdot = Vector3.Dot(ray.direction, plane.normal);
            if (Math.Abs(vdot) < 1e-6f)
            {
                return false;
            }
            float enter = (-Vector3.Dot(ray.origin, plane.normal) - plane.distance) / vdot;
            worldPoint = ray.GetPoint(enter);
            return true;
        }

        public static bool ScreenPointToLocalPointInRectangle(RectTransform rect, Vector2 screenPoint, Camera cam, out Vector2 localPoint)
        {
            localPoint = Vector2.zero;
            if (ScreenPointToWorldPointInRectangle(rect, screenPoint, cam, out var world))
            {
                localPoint = rect.InverseTransformPoint(world);
                return true;
            }
            return false;
        }

        public static Ray ScreenPointToRay(Camera cam, Vector2 screenPos)
        {
            if (cam != null)
            {
                return cam.ScreenPointToRay(screenPos);
            }
            var origin = new Vector3(screenPos.x, screenPos.y, 0f) + Vector3.back * 100f;
            return new Ray(origin, Vector3.forward);
        }

        public static Vector2 WorldToScreenPoint(Camera cam, Vector3 worldPoint)
        {
            if (cam == null)
            {
                return new Vector2(worldPoint.x, worldPoint.y);
            }
            return cam.WorldToScreenPoint(worldPoint);
        }

        public static Bounds CalculateRelativeRectTransformBounds(Transform trans) => CalculateRelativeRectTransformBounds(trans, trans);

        /// <summary>The bounds of the child's rect and its active descendants' rects, in root's local space.</summary>
        public static Bounds CalculateRelativeRectTransformBounds(Transform root, Transform child)
        {
            var rects = child.GetComponentsInChildren<RectTransform>(false);
            if (rects.Length == 0)
            {
                return new Bounds(Vector3.zero, Vector3.zero);
            }
            var min = new Vector3(float.MaxValue, float.MaxValue, float.MaxValue);
            var max = new Vector3(float.MinValue, float.MinValue, float.MinValue);
            var corners = new Vector3[4];
            foreach (var rt in rects)
            {
                rt.GetWorldCorners(corners);
                foreach (var corner in corners)
                {
                    var p = root.InverseTransformPoint(corner);
                    min = Vector3.Min(p, min);
                    max = Vector3.Max(p, max);
                }
            }
            var bounds = new Bounds(min, Vector3.zero);
            bounds.Encapsulate(max);
            return bounds;
        }
    }
}
