/*
 * Fades the color alpha of every child renderer's material and then hides the renderers. Awake
 * takes a per-renderer material instance and records its color with alpha 0. Play raises each
 * stored alpha to initAlpha, gives the object a random z rotation and re-enables the renderers.
 * Update then lowers the alphas by fadeSpeed per second and writes each step to the material. Stop
 * zeroes the stored alphas and hides the renderers at once.
 */
using System.Collections.Generic;
using UnityEngine;

namespace fps.game
{
    public class EffectPlugin_Fadeout : MonoBehaviour
    {
        public float fadeSpeed = 5;
        public float initAlpha = 0.5f;
        public string colorPropertyName = "_TintColor";
        public bool autoDeactive = true;

        private List<Material> mats;
        private List<Color> orgColors;
        private GameObject use_gameobject;
        private Renderer[] render;
        void Awake()
        {
            use_gameobject = gameObject;
            mats = new List<Material>();
            orgColors = new List<Color>();
            // Without includeInactive, renderers on children that are inactive at Awake are never
            // tracked.
            render = use_gameobject.GetComponentsInChildren<Renderer>();

            for (int i = 0; i < render.Length; ++i)
            {
                // Renderer.material returns an instance owned by this renderer, so fading one
                // effect leaves the shared asset unchanged.
                mats.Add(render[i].material);
                // Materials lacking the color property keep white at alpha 1 here, so Update fades
                // them from the first frame.
                orgColors.Add(Color.white);
            }
            for (int i = 0; i < mats.Count; ++i)
            {
                if (mats[i].HasProperty(colorPropertyName))
                {
                    Color orgColor = mats[i].GetColor(colorPropertyName);
                    orgColor.a = 0;
                    orgColors[i] = orgColor;
                }
            }
        }

        public void Play()
        {
            if (orgColors != null)
            {
                for (int i = 0; i < orgColors.Count; ++i)
                {
                    Color orgColor = orgColors[i];
                    orgColor.a = initAlpha;
                    orgColors[i] = orgColor;
                }
            }

            if (null != transform)
            {
                // Random.Range with ints excludes the upper bound, giving 0 to 359 degrees.
                transform.Rotate(0, 0, Random.Range(0, 360));
            }
            if (render != null)
            {
                for (int i = 0; i < render.Length; ++i)
                {
                    if (!render[i].enabled)
                    {
                        render[i].enabled = true;
                    }
                }
            }
        }

        public void Stop()
        {
            if (orgColors != null)
            {
                for (int i = 0; i < orgColors.Count; ++i)
                {
                    Color orgColor = orgColors[i];
                    // Stored alphas are zeroed without writing to the materials, which keep their
                    // last color while hidden.
                    orgColor.a = 0;
                    orgColors[i] = orgColor;
                }
            }
            if (render != null)
            {
                for (int i = 0; i < render.Length; ++i)
                {
                    render[i].enabled = false;
                }
            }
        }

        void Update()
        {
            bool isDone = true;
            for (int i = 0; i < orgColors.Count; ++i)
            {
                Color orgColor = orgColors[i];
                if (orgColor.a > 0)
                {
                    // With initAlpha 0.5 and fadeSpeed 5, alpha reaches 0 after 0.1 s, about six
                    // frames at 60 fps. The clamp below makes the last written alpha exactly 0.
                    orgColor.a = orgColor.a - fadeSpeed * Time.deltaTime;
                    orgColor.a = orgColor.a < 0 ? 0 : orgColor.a;
                    orgColors[i] = orgColor;
                    mats[i].SetColor(colorPropertyName, orgColor);
                    isDone = false;
                }
            }
            if (isDone && autoDeactive && use_gameobject.activeSelf)
            {
                for (int i = 0; i < render.Length; ++i)
                {
                    render[i].enabled = false;
                }
            }
        }
    }
}
