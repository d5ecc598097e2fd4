/*
 * Clips child particle systems to this mask's rectangle. Change switches each child particle
 * renderer to an additive UI shader and passes the rect's world-space bounds as min and max X and
 * Y. It runs at Start and on every rect resize, so the bounds follow layout changes.
 */
using UnityEngine;
using UnityEngine.UI;

    public class UIParticleMask : Mask
    {
        [SerializeField]
        public Shader m_Shader;

        protected override void Start()
        {
            base.Start();
            // Looked up in Start, replacing any value assigned in the Inspector.
            m_Shader = Shader.Find("Particles/UIAdditive");
            Change();
        }

        public void Change()
        {
            // Only in play mode, so editor changes do not create material instances.
            if (Application.isPlaying)
            {
                if (m_Shader == null)
                {
                    m_Shader = Shader.Find("Particles/UIAdditive");
                }

                if (m_Shader == null)
                {
                    Debug.LogError("Particles / UIAdditive Shader Is null");
                    return;
                }

                // GetWorldCorners fills bottom-left, top-left, top-right, bottom-right, so corners
                // 0 and 2 give the min and max.
                var corners = new Vector3[4];
                (transform as RectTransform).GetWorldCorners(corners);
                var left = corners[0].x;
                var bottom = corners[0].y;
                var right = corners[2].x;
                var top = corners[2].y;

                // Particle systems added later are clipped only on the next Change.
                var particleSystems = GetComponentsInChildren<ParticleSystem>();
                foreach (var particleSystem in particleSystems)
                {
                    // Renderer.material yields a per-renderer instance, so shared materials stay
                    // unchanged.
                    var material = GetMaterial(particleSystem.GetComponent<Renderer>());
                    material.shader = m_Shader;
                    material.SetFloat("_MinX", left);
                    material.SetFloat("_MinY", bottom);
                    material.SetFloat("_MaxX", right);
                    material.SetFloat("_MaxY", top);
                }
            }
        }

        Material GetMaterial(Renderer renderer)
        {
            return renderer.material;
        }

        protected override void OnRectTransformDimensionsChange()
        {
            base.OnRectTransformDimensionsChange();
            Change();
        }
    }
