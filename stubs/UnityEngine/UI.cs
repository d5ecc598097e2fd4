// Stands in for part of the Unity engine: UnityEngine.UI graphics (Graphic, MaskableGraphic, Image, RawImage, Text), masks, mesh effects, VertexHelper, layout holders, CanvasScaler and GraphicRaycaster.
//
// Visual members hold their values (Text.text, Image.sprite/fillAmount, Graphic.color, RawImage.texture...); nothing is
// drawn. Dirty marks and layout rebuilds do nothing. The mesh members (VertexHelper, the default OnPopulateMesh quad,
// Shadow/Outline.ModifyMesh) do the vertex work for real. GraphicRaycaster hits the raycast-target graphics under its
// GameObject whose rectangle holds the point (RectTransformUtility), topmost first.
using System;
using System.Collections.Generic;
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    /// <summary>Blank objects for UI references that Unity's prefabs would have set (missing art is a blank placeholder).</summary>
    internal static class UIPlaceholder
    {
        /// <summary>A child GameObject named name under owner carrying a new T, or null when placeholders are off.</summary>
        internal static T Child<T>(Component owner, string name) where T : Component
        {
            if (!EngineHost.CreatePlaceholderObjects || owner == null || owner.gameObject == null)
            {
                return null;
            }
            var go = new GameObject(name);
            go.transform.SetParent(owner.transform, false);
            return go.AddComponent<T>();
        }
    }

    /// <summary>
    /// A serialized reference that stays null until set: the stand-in gives null serialized object fields blank
    /// placeholders, which is wrong where null has a meaning (a Toggle with no group). Instantiate still copies it,
    /// pointing into the copy.
    /// </summary>
    [Serializable]
    internal struct OptionalRef<T> where T : Object
    {
        [SerializeField]
        internal T value;
    }

    // ---- mesh ----

    /// <summary>The vertex and index lists a Graphic fills in OnPopulateMesh and the mesh effects modify.</summary>
    public class VertexHelper : IDisposable
    {
        private readonly List<Vector3> m_Positions = new List<Vector3>();
        private readonly List<Color32> m_Colors = new List<Color32>();
        private readonly List<Vector4> m_Uv0S = new List<Vector4>();
        private readonly List<Vector4> m_Uv1S = new List<Vector4>();
        private readonly List<Vector4> m_Uv2S = new List<Vector4>();
        private readonly List<Vector4> m_Uv3S = new List<Vector4>();
        private readonly List<Vector3> m_Normals = new List<Vector3>();
        private readonly List<Vector4> m_Tangents = new List<Vector4>();
        private readonly List<int> m_Indices = new List<int>();

        private static readonly Vector4 s_DefaultTangent = new Vector4(1f, 0f, 0f, -1f);
        private static readonly Vector3 s_DefaultNormal = new Vector3(0f, 0f, -1f);

        public VertexHelper()
        {
        }

        public void Clear()
        {
            m_Positions.Clear();
            m_Colors.Clear();
            m_Uv0S.Clear();
            m_Uv1S.Clear();
            m_Uv2S.Clear();
            m_Uv3S.Clear();
            m_Normals.Clear();
            m_Tangents.Clear();
            m_Indices.Clear();
        }

        public int currentVertCount => m_Positions.Count;

        public int currentIndexCount => m_Indices.Count;

        public void PopulateUIVertex(ref UIVertex vertex, int i)
        {
            vertex.position = m_Positions[i];
            vertex.color = m_Colors[i];
            vertex.uv0 = m_Uv0S[i];
            vertex.uv1 = m_Uv1S[i];
            vertex.uv2 = m_Uv2S[i];
            vertex.uv3 = m_Uv3S[i];
            vertex.normal = m_Normals[i];
            vertex.tangent = m_Tangents[i];
        }

        public void AddVert(Vector3 position, Color32 color, Vector4 uv0, Vector4 uv1, Vector4 uv2, Vector4 uv3, Vector3 normal, Vector4 tangent)
        {
            m_Positions.Add(position);
            m_Colors.Add(color);
            m_Uv0S.Add(uv0);
            m_Uv1S.Add(uv1);
            m_Uv2S.Add(uv2);
            m_Uv3S.Add(uv3);
            m_Normals.Add(normal);
            m_Tangents.Add(tangent);
        }

        public void AddVert(Vector3 position, Color32 color, Vector4 uv0)
        {
            AddVert(position, color, uv0, Vector4.zero, Vector4.zero, Vector4.zero, s_DefaultNormal, s_DefaultTangent);
        }

        public void AddVert(UIVertex v)
        {
            AddVert(v.position, v.color, v.uv0, v.uv1, v.uv2, v.uv3, v.normal, v.tangent);
        }

        public void AddTriangle(int idx0, int idx1, int idx2)
        {
            m_Indices.Add(idx0);
            m_Indices.Add(idx1);
            m_Indices.Add(idx2);
        }

        /// <summary>Every three vertices make a triangle; the vertices are added as they are (indices 0..n-1).</summary>
        public void AddUIVertexTriangleStream(List<UIVertex> verts)
        {
            if (verts == null)
            {
                return;
            }
            int start = currentVertCount;
            for (int i = 0; i < verts.Count; i++)
            {
                AddVert(verts[i]);
                m_Indices.Add(start + i);
            }
        }

        /// <summary>The triangles as a vertex stream: one vertex per index.</summary>
        public void GetUIVertexStream(List<UIVertex> stream)
        {
            if (stream == null)
            {
                return;
            }
            stream.Clear();
            foreach (int index in m_Indices)
            {
                var v = new UIVertex();
                PopulateUIVertex(ref v, index);
                stream.Add(v);
            }
        }

        public void Dispose() => Clear();
    }

    public interface IMeshModifier
    {
        void ModifyMesh(VertexHelper verts);
    }

    // ---- graphics ----

    /// <summary>
    /// The base of the UI graphics: color, material and raycastTarget hold their values. OnPopulateMesh builds the
    /// rectangle's quad; the dirty marks do nothing (nothing is drawn).
    /// </summary>
    [DisallowMultipleComponent]
    [RequireComponent(typeof(RectTransform), typeof(CanvasRenderer))]
    public abstract class Graphic : UIBehaviour
    {
        [SerializeField]
        private Color m_Color = Color.white;

        [SerializeField]
        private bool m_RaycastTarget = true;

        // Kept out of the placeholder filling: null means the default material, as in Unity.
        [SerializeField]
        private OptionalRef<Material> m_MaterialRef;

        [NonSerialized]
        private RectTransform m_RectTransform;

        protected Graphic()
        {
        }

        protected Material m_Material
        {
            get => m_MaterialRef.value;
            set => m_MaterialRef.value = value;
        }

        public virtual Color color
        {
            get => m_Color;
            set => m_Color = value;
        }

        public virtual bool raycastTarget
        {
            get => m_RaycastTarget;
            set => m_RaycastTarget = value;
        }

        public RectTransform rectTransform => m_RectTransform != null ? m_RectTransform : (m_RectTransform = transform as RectTransform);

        /// <summary>The nearest Canvas up the hierarchy.</summary>
        public Canvas canvas => GetComponentInParent<Canvas>();

        /// <summary>The canvas's default UI material, for graphics that have none.</summary>
        public virtual Material defaultMaterial => Canvas.GetDefaultCanvasMaterial();

        public CanvasRenderer canvasRenderer => GetComponent<CanvasRenderer>() ?? gameObject.AddComponent<CanvasRenderer>();

        public virtual Material material
        {
            get => m_Material != null ? m_Material : defaultMaterial;
            set => m_Material = value;
        }

        /// <summary>The texture drawn: white for a plain graphic.</summary>
        public virtual Texture mainTexture => Texture2D.whiteTexture;

        public virtual void SetAllDirty()
        {
        }

        /// <summary>Unity fades the CanvasRenderer's alpha over duration; nothing is drawn here, so it takes the end value at once.</summary>
        public virtual void CrossFadeAlpha(float alpha, float duration, bool ignoreTimeScale)
        {
            var c = canvasRenderer.GetColor();
            c.a = alpha;
            canvasRenderer.SetColor(c);
        }

        public virtual void SetNativeSize()
        {
        }

        public Rect GetPixelAdjustedRect() => rectTransform.rect;

        /// <summary>The rectangle as one quad in the graphic's color (vertices bottom-left, top-left, top-right, bottom-right).</summary>
        protected virtual void OnPopulateMesh(VertexHelper vh)
        {
            var r = GetPixelAdjustedRect();
            var v = new Vector4(r.x, r.y, r.x + r.width, r.y + r.height);
            Color32 color32 = color;
            vh.Clear();
            vh.AddVert(new Vector3(v.x, v.y, 0f), color32, new Vector4(0f, 0f, 0f, 0f));
            vh.AddVert(new Vector3(v.x, v.w, 0f), color32, new Vector4(0f, 1f, 0f, 0f));
            vh.AddVert(new Vector3(v.z, v.w, 0f), color32, new Vector4(1f, 1f, 0f, 0f));
            vh.AddVert(new Vector3(v.z, v.y, 0f), color32, new Vector4(1f, 0f, 0f, 0f));
            vh.AddTriangle(0, 1, 2);
            vh.AddTriangle(2, 3, 0);
        }

        /// <summary>
        /// Whether a raycast at sp hits this graphic, given the hit test of its rectangle passed: the
        /// ICanvasRaycastFilter components up the hierarchy (and CanvasGroup.blocksRaycasts) may refuse it, up to a
        /// canvas with overrideSorting.
        /// </summary>
        public virtual bool Raycast(Vector2 sp, Camera eventCamera)
        {
            if (!isActiveAndEnabled)
            {
                return false;
            }
            bool ignoreParentGroups = false;
            bool continueTraversal = true;
            for (var t = transform; t != null && continueTraversal; t = t.parent)
            {
                foreach (var c in t.GetComponents<Component>())
                {
                    if (c is Behaviour b && !b.isActiveAndEnabled)
                    {
                        continue;
                    }
                    if (c is Canvas nested && nested.overrideSorting)
                    {
                        // A canvas that sorts itself ends the search, as in Unity.
                        continueTraversal = false;
                    }
                    if (c is CanvasGroup group)
                    {
                        if (ignoreParentGroups)
                        {
                            continue;
                        }
                        if (group.ignoreParentGroups)
                        {
                            ignoreParentGroups = true;
                        }
                        if (!group.blocksRaycasts)
                        {
                            return false;
                        }
                        continue;
                    }
                    if (c is ICanvasRaycastFilter filter && !filter.IsRaycastLocationValid(sp, eventCamera))
                    {
                        return false;
                    }
                }
            }
            return true;
        }
    }

    /// <summary>A graphic that masks can clip (nothing is drawn, so nothing is clipped).</summary>
    public abstract class MaskableGraphic : Graphic
    {
        protected MaskableGraphic()
        {
        }
    }

    /// <summary>A sprite graphic: the sprite and settings hold their values; mainTexture is the sprite's texture.</summary>
    public class Image : MaskableGraphic, ICanvasRaycastFilter
    {
        [SerializeField]
        private Sprite m_Sprite;

        [SerializeField]
        private bool m_PreserveAspect;

        [SerializeField]
        private float m_FillAmount = 1f;

        private float m_AlphaHitTestMinimumThreshold;

        protected Image()
        {
        }

        public Sprite sprite
        {
            get => m_Sprite;
            set => m_Sprite = value;
        }

        public bool preserveAspect
        {
            get => m_PreserveAspect;
            set => m_PreserveAspect = value;
        }

        /// <summary>Clamped to [0, 1].</summary>
        public float fillAmount
        {
            get => m_FillAmount;
            set => m_FillAmount = Mathf.Clamp01(value);
        }

        public float alphaHitTestMinimumThreshold
        {
            get => m_AlphaHitTestMinimumThreshold;
            set => m_AlphaHitTestMinimumThreshold = value;
        }

        /// <summary>The sprite's texture (white without a sprite or for a blank sprite).</summary>
        public override Texture mainTexture
        {
            get
            {
                if (m_Sprite != null && m_Sprite.texture != null)
                {
                    return m_Sprite.texture;
                }
                return m_Sprite == null && m_Material != null && m_Material.mainTexture != null ? m_Material.mainTexture : Texture2D.whiteTexture;
            }
        }

        /// <summary>
        /// Sizes the rectangle to the sprite (anchors joined at anchorMin), in the canvas's reference pixels per unit.
        /// A blank sprite has no size, so it leaves the rectangle as it is.
        /// </summary>
        public override void SetNativeSize()
        {
            if (m_Sprite == null || m_Sprite.rect.width <= 0f || m_Sprite.rect.height <= 0f)
            {
                return;
            }
            var c = canvas;
            float ppu = m_Sprite.pixelsPerUnit / (c != null ? c.referencePixelsPerUnit : 100f);
            var rt = rectTransform;
            rt.anchorMax = rt.anchorMin;
            rt.sizeDelta = new Vector2(m_Sprite.rect.width / ppu, m_Sprite.rect.height / ppu);
        }

        /// <summary>No pixel is read: every point of the rectangle hits.</summary>
        public virtual bool IsRaycastLocationValid(Vector2 screenPoint, Camera eventCamera) => true;
    }

    /// <summary>A texture graphic: texture and uvRect hold their values.</summary>
    public class RawImage : MaskableGraphic
    {
        [SerializeField]
        private Texture m_Texture;

        [SerializeField]
        private Rect m_UVRect = new Rect(0f, 0f, 1f, 1f);

        protected RawImage()
        {
        }

        public Texture texture
        {
            get => m_Texture;
            set => m_Texture = value;
        }

        public Rect uvRect
        {
            get => m_UVRect;
            set => m_UVRect = value;
        }

        public override Texture mainTexture => m_Texture != null ? m_Texture : Texture2D.whiteTexture;

        /// <summary>Sizes the rectangle to the uvRect part of the texture (a texture with no size leaves it as it is).</summary>
        public override void SetNativeSize()
        {
            var tex = mainTexture;
            if (tex.width <= 0 || tex.height <= 0)
            {
                return;
            }
            var rt = rectTransform;
            rt.anchorMax = rt.anchorMin;
            rt.sizeDelta = new Vector2((float)Math.Round(tex.width * m_UVRect.width), (float)Math.Round(tex.height * m_UVRect.height));
        }
    }

    /// <summary>A label: text holds its value (never null).</summary>
    public class Text : MaskableGraphic
    {
        [SerializeField]
        protected string m_Text = string.Empty;

        protected Text()
        {
        }

        /// <summary>Setting null stores "".</summary>
        public virtual string text
        {
            get => m_Text;
            set => m_Text = value ?? string.Empty;
        }
    }

    // ---- masks ----

    /// <summary>Clips its children to its graphic (nothing is drawn); a raycast outside its rectangle is refused.</summary>
    [RequireComponent(typeof(RectTransform))]
    public class Mask : UIBehaviour, ICanvasRaycastFilter
    {
        protected Mask()
        {
        }

        public RectTransform rectTransform => transform as RectTransform;

        public virtual bool IsRaycastLocationValid(Vector2 sp, Camera eventCamera)
        {
            return !isActiveAndEnabled || RectTransformUtility.RectangleContainsScreenPoint(rectTransform, sp, eventCamera);
        }
    }

    // ---- mesh effects ----

    /// <summary>A component that changes the mesh of the Graphic on its GameObject (ModifyMesh).</summary>
    public abstract class BaseMeshEffect : UIBehaviour, IMeshModifier
    {
        protected BaseMeshEffect()
        {
        }

        protected Graphic graphic => GetComponent<Graphic>();

        public abstract void ModifyMesh(VertexHelper vh);
    }

    /// <summary>Adds a copy of the mesh under it, moved by effectDistance and tinted effectColor.</summary>
    public class Shadow : BaseMeshEffect
    {
        [SerializeField]
        private Color m_EffectColor = new Color(0f, 0f, 0f, 0.5f);

        [SerializeField]
        private Vector2 m_EffectDistance = new Vector2(1f, -1f);

        [SerializeField]
        private bool m_UseGraphicAlpha = true;

        protected Shadow()
        {
        }

        public Color effectColor
        {
            get => m_EffectColor;
            set => m_EffectColor = value;
        }

        public Vector2 effectDistance
        {
            get => m_EffectDistance;
            set => m_EffectDistance = value;
        }

        /// <summary>Copies verts[start..end) to the end of the list and moves and tints the originals, which end up drawn first.</summary>
        protected void ApplyShadow(List<UIVertex> verts, Color32 color, int start, int end, float x, float y)
        {
            for (int i = start; i < end; ++i)
            {
                var vt = verts[i];
                verts.Add(vt);
                var v = vt.position;
                v.x += x;
                v.y += y;
                vt.position = v;
                var newColor = color;
                if (m_UseGraphicAlpha)
                {
                    newColor.a = (byte)(newColor.a * verts[i].color.a / 255);
                }
                vt.color = newColor;
                verts[i] = vt;
            }
        }

        public override void ModifyMesh(VertexHelper vh)
        {
            if (!IsActive())
            {
                return;
            }
            var output = new List<UIVertex>();
            vh.GetUIVertexStream(output);
            ApplyShadow(output, effectColor, 0, output.Count, effectDistance.x, effectDistance.y);
            vh.Clear();
            vh.AddUIVertexTriangleStream(output);
        }
    }

    /// <summary>Four shadow copies, one to each diagonal.</summary>
    public class Outline : Shadow
    {
        protected Outline()
        {
        }

        public override void ModifyMesh(VertexHelper vh)
        {
            if (!IsActive())
            {
                return;
            }
            var verts = new List<UIVertex>();
            vh.GetUIVertexStream(verts);
            int count = verts.Count;
            float x = effectDistance.x;
            float y = effectDistance.y;
            ApplyShadow(verts, effectColor, 0, count, x, y);
            ApplyShadow(verts, effectColor, count, count * 2, x, -y);
            ApplyShadow(verts, effectColor, count * 2, count * 3, -x, y);
            ApplyShadow(verts, effectColor, count * 3, count * 4, -x, -y);
            vh.Clear();
            vh.AddUIVertexTriangleStream(verts);
        }
    }

    // ---- layout (holders: nothing is laid out, the code only names them) ----

    public abstract class LayoutGroup : UIBehaviour
    {
        [SerializeField]
        protected TextAnchor m_ChildAlignment = TextAnchor.UpperLeft;

        protected LayoutGroup()
        {
        }

        public TextAnchor childAlignment
        {
            get => m_ChildAlignment;
            set => m_ChildAlignment = value;
        }
    }

    public abstract class HorizontalOrVerticalLayoutGroup : LayoutGroup
    {
    }

    public class HorizontalLayoutGroup : HorizontalOrVerticalLayoutGroup
    {
        protected HorizontalLayoutGroup()
        {
        }
    }

    public class VerticalLayoutGroup : HorizontalOrVerticalLayoutGroup
    {
        protected VerticalLayoutGroup()
        {
        }
    }

    public class GridLayoutGroup : LayoutGroup
    {
        protected GridLayoutGroup()
        {
        }
    }

    public class ContentSizeFitter : UIBehaviour
    {
        protected ContentSizeFitter()
        {
        }
    }

    public class LayoutElement : UIBehaviour
    {
        protected LayoutElement()
        {
        }
    }

    /// <summary>Nothing is laid out in the stand-in, so rebuilding does nothing.</summary>
    public static class LayoutRebuilder
    {
        public static void ForceRebuildLayoutImmediate(RectTransform layoutRoot)
        {
        }
    }

    // ---- canvas ----

    /// <summary>
    /// Gives its root canvas a scale factor, as Unity's scaler does each frame: the constant scaleFactor, or with
    /// ScaleWithScreenSize the screen against referenceResolution by screenMatchMode/matchWidthOrHeight
    /// (ConstantPhysicalSize is taken as constant pixel size: no screen has a physical size here).
    /// </summary>
    [RequireComponent(typeof(Canvas))]
    [DisallowMultipleComponent]
    public class CanvasScaler : UIBehaviour
    {
        public enum ScaleMode
        {
            ConstantPixelSize,
            ScaleWithScreenSize,
            ConstantPhysicalSize,
        }

        public enum ScreenMatchMode
        {
            MatchWidthOrHeight = 0,
            Expand = 1,
            Shrink = 2,
        }

        [SerializeField]
        protected ScaleMode m_UiScaleMode = ScaleMode.ConstantPixelSize;

        [SerializeField]
        protected float m_ReferencePixelsPerUnit = 100f;

        [SerializeField]
        protected float m_ScaleFactor = 1f;

        [SerializeField]
        protected Vector2 m_ReferenceResolution = new Vector2(800f, 600f);

        [SerializeField]
        protected ScreenMatchMode m_ScreenMatchMode = ScreenMatchMode.MatchWidthOrHeight;

        [SerializeField]
        protected float m_MatchWidthOrHeight;

        protected CanvasScaler()
        {
        }

        public float referencePixelsPerUnit
        {
            get => m_ReferencePixelsPerUnit;
            set => m_ReferencePixelsPerUnit = value;
        }

        public float scaleFactor
        {
            get => m_ScaleFactor;
            set => m_ScaleFactor = Math.Max(0.01f, value);
        }

        public Vector2 referenceResolution
        {
            get => m_ReferenceResolution;
            set => m_ReferenceResolution = value;
        }

        public ScreenMatchMode screenMatchMode
        {
            get => m_ScreenMatchMode;
            set => m_ScreenMatchMode = value;
        }

        /// <summary>Clamped to [0, 1].</summary>
        public float matchWidthOrHeight
        {
            get => m_MatchWidthOrHeight;
            set => m_MatchWidthOrHeight = Mathf.Clamp01(value);
        }

        protected override void OnEnable()
        {
            base.OnEnable();
            Handle();
        }

        protected override void OnDisable()
        {
            SetCanvas(1f, 100f);
            base.OnDisable();
        }

        protected virtual void Update() => Handle();

        protected virtual void Handle()
        {
            float factor = m_ScaleFactor;
            float width = Screen.width;
            float height = Screen.height;
            if (m_UiScaleMode == ScaleMode.ScaleWithScreenSize && m_ReferenceResolution.x > 0f && m_ReferenceResolution.y > 0f && width > 0f && height > 0f)
            {
                float rx = width / m_ReferenceResolution.x;
                float ry = height / m_ReferenceResolution.y;
                switch (m_ScreenMatchMode)
                {
                    case ScreenMatchMode.Expand:
                        factor = Math.Min(rx, ry);
                        break;
                    case ScreenMatchMode.Shrink:
                        factor = Math.Max(rx, ry);
                        break;
                    default:
                        factor = Mathf.Pow(2f, Mathf.Lerp(Mathf.Log(rx, 2f), Mathf.Log(ry, 2f), m_MatchWidthOrHeight));
                        break;
                }
            }
            SetCanvas(factor, m_ReferencePixelsPerUnit);
        }

        private void SetCanvas(float factor, float pixelsPerUnit)
        {
            var c = GetComponent<Canvas>();
            if (c != null && c.isRootCanvas && c.renderMode != RenderMode.WorldSpace)
            {
                c.scaleFactor = factor;
                c.referencePixelsPerUnit = pixelsPerUnit;
            }
        }
    }

    /// <summary>
    /// Hits the graphics under its GameObject (those not under a nearer raycaster) that are raycast targets, active
    /// and enabled, whose rectangle holds the pointer (RectTransformUtility.RectangleContainsScreenPoint) and that
    /// Graphic.Raycast accepts. The later in the hierarchy (drawn later), the higher the depth; the topmost comes first.
    /// </summary>
    [RequireComponent(typeof(Canvas))]
    public class GraphicRaycaster : BaseRaycaster
    {
        protected GraphicRaycaster()
        {
        }

        private Canvas canvas => GetComponent<Canvas>();

        /// <summary>No camera for a screen-space overlay canvas, else the canvas's camera (or the main camera).</summary>
        public override Camera eventCamera
        {
            get
            {
                var c = canvas;
                if (c == null || c.renderMode == RenderMode.ScreenSpaceOverlay)
                {
                    return null;
                }
                return c.worldCamera != null ? c.worldCamera : Camera.main;
            }
        }

        public override int sortOrderPriority
        {
            get
            {
                var c = canvas;
                return c != null && c.renderMode == RenderMode.ScreenSpaceOverlay ? c.sortingOrder : base.sortOrderPriority;
            }
        }

        public override void Raycast(PointerEventData eventData, List<RaycastResult> resultAppendList)
        {
            var c = canvas;
            var camera = eventCamera;
            var position = eventData.position;
            var graphics = GetComponentsInChildren<Graphic>();
            var hits = new List<(Graphic graphic, int depth)>();
            for (int i = 0; i < graphics.Length; i++)
            {
                var graphic = graphics[i];
                if (!graphic.raycastTarget || !graphic.isActiveAndEnabled)
                {
                    continue;
                }
                if (graphic.GetComponentInParent<BaseRaycaster>() != this)
                {
                    continue;
                }
                if (!RectTransformUtility.RectangleContainsScreenPoint(graphic.rectTransform, position, camera))
                {
                    continue;
                }
                if (graphic.Raycast(position, camera))
                {
                    hits.Add((graphic, i));
                }
            }
            hits.Sort((a, b) => b.depth.CompareTo(a.depth));
            foreach (var (graphic, depth) in hits)
            {
                resultAppendList.Add(new RaycastResult
                {
                    gameObject = graphic.gameObject,
                    module = this,
                    distance = 0f,
                    screenPosition = position,
                    index = resultAppendList.Count,
                    depth = depth,
                    sortingLayer = c != null ? c.sortingLayerID : 0,
                    sortingOrder = c != null ? c.sortingOrder : 0,
                });
            }
        }
    }
}
