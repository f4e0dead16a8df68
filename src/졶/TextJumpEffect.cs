/*
 * Lazily created singleton that spawns one floating text per string, tweens each one upward and
 * destroys it when its tween finishes.
 */
namespace 졶
{
    class TextJumpEffect
    {
        private static TextJumpEffect _instance;
        public static TextJumpEffect Instance
        {
            get
            {
                if (_instance == null)
                {
                    _instance = new TextJumpEffect();
                }
                return _instance;
            }
        }
        public void Jump(string[] arrText, UnityEngine.Transform parent = null, float jumpHeight = 18, float time = 0.5f, float delay = 0f, int fontSize = 16, float width = 0.0f, UnityEngine.Vector2 pos = new UnityEngine.Vector2())
        {
            // Null or empty input creates nothing.
            if (arrText == null || arrText.Length == 0)
            {
                return;
            }
            foreach (var t in arrText)
            {
                var text = Util.CreateText(parent, pos, fontSize, UnityEngine.Color.white, null, UnityEngine.TextAnchor.MiddleCenter);
                text.text = t;
                text.horizontalOverflow = width > 0?UnityEngine.HorizontalWrapMode.Wrap:UnityEngine.HorizontalWrapMode.Overflow;
                // Once width is positive it carries into later strings, so they wrap at the first
                // string's width.
                width = width>0?width:text.preferredWidth;
                text.rectTransform.sizeDelta = new UnityEngine.Vector2(width, fontSize + 4);
                // The box starts fontSize + 4 high, for example 20 for size 16, and grows to
                // max(preferredHeight, fontSize) + 4, with 4 added to the width, when the text
                // needs more room.
                if(text.rectTransform.sizeDelta.y < text.preferredHeight)
                {
                    text.rectTransform.sizeDelta = new UnityEngine.Vector2(width+4, System.Math.Max(text.preferredHeight, fontSize)+4);
                }
                //Tween the object upwards..
                var tween = TweenPosition.Begin(text.gameObject, 0.5f, text.transform.localPosition + new UnityEngine.Vector3(0, jumpHeight, 0));
                tween.delay = delay;
                tween.SetOnFinished(() => UnityEngine.Object.Destroy(text.gameObject));
                // The time value only staggers the start times; each tween itself lasts 0.5
                // seconds. With delay 0 and time 0.5, three strings start at 0, 0.5 and 1.0
                // seconds.
                delay += time;
            }
        }
    }
}
