// Stand-in for Unity's Standard Assets image effects (UnityStandardAssets.ImageEffects): only the members this project calls.
// Rendering is plain here, so the effect only keeps its settings. The project's copy of the effect also fades
// saturation to targetSaturation over duration seconds (a full 0..1 swing per duration) while enabled.
using UnityEngine;

namespace UnityStandardAssets.ImageEffects
{
    public class ColorCorrectionCurves : MonoBehaviour
    {
        public float saturation = 1.0f;
        public float targetSaturation = 1.0f;
        public float duration;

        void Update()
        {
            if (duration <= 0f || saturation == targetSaturation) return;
            float step = Time.deltaTime / duration;
            if (Mathf.Abs(targetSaturation - saturation) <= step) saturation = targetSaturation;
            else saturation += saturation < targetSaturation ? step : -step;
        }
    }
}
