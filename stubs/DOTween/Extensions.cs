// Stand-in for DOTween (DG.Tweening, Demigiant): the settings, control and shortcut extension methods this project calls.
using UnityEngine;
using UnityEngine.UI;

namespace DG.Tweening
{
    public static class TweenSettingsExtensions
    {
        public static T SetDelay<T>(this T t, float delay) where T : Tween { if (!t.started) t.delay = delay; return t; }
        public static T SetEase<T>(this T t, Ease ease) where T : Tween { t.easeType = ease; return t; }
        /// <summary>
        /// Every loop here restarts from the start value; DOTween's SetLoops also takes a LoopType
        /// for yoyo and incremental loops, which this stub lacks.
        /// </summary>
        public static T SetLoops<T>(this T t, int loops) where T : Tween { if (!t.started) t.loops = loops == 0 ? 1 : loops; return t; }
        public static T OnStart<T>(this T t, TweenCallback action) where T : Tween { t.onStart = action; return t; }
        public static T OnUpdate<T>(this T t, TweenCallback action) where T : Tween { t.onUpdate = action; return t; }
        public static T OnComplete<T>(this T t, TweenCallback action) where T : Tween { t.onComplete = action; return t; }
        public static T OnKill<T>(this T t, TweenCallback action) where T : Tween { t.onKill = action; return t; }

        public static Sequence Append(this Sequence s, Tween t) { s.Insert(s.duration, t); return s; }
        public static Sequence Join(this Sequence s, Tween t) { s.Insert(s.lastTweenInsertTime, t); return s; }
        public static Sequence Insert(this Sequence s, float atPosition, Tween t) { s.Insert(atPosition, t); return s; }
        public static Sequence AppendInterval(this Sequence s, float interval) { s.AppendInterval(interval); return s; }
        public static Sequence AppendCallback(this Sequence s, TweenCallback callback) { s.InsertCallback(s.duration, callback); return s; }
    }

    public static class TweenExtensions
    {
        // A null or dead tween is ignored; one nested in a Sequence is controlled by the Sequence and cannot be killed alone.
        public static void Kill(this Tween t, bool complete = false) { if (t != null && t.sequenceParent == null) t.Despawn(complete); }
    }

    public static class ShortcutExtensions
    {
        static T Target<T>(T t, Object target) where T : Tween { t.target = target; return t; }

        /// <summary>
        /// Snapping is ignored by every shortcut in this stub; in DOTween, true rounds the tweened
        /// values to whole numbers.
        /// </summary>
        public static Tweener DOMove(this Transform target, Vector3 endValue, float duration, bool snapping = false)
        {
            return Target(DOTween.To(() => target.position, x => target.position = x, endValue, duration), target);
        }

        public static Tweener DOLocalMove(this Transform target, Vector3 endValue, float duration, bool snapping = false)
        {
            return Target(DOTween.To(() => target.localPosition, x => target.localPosition = x, endValue, duration), target);
        }

        public static Tweener DOLocalMoveY(this Transform target, float endValue, float duration, bool snapping = false)
        {
            return Target(DOTween.To(() => target.localPosition.y, y => { Vector3 p = target.localPosition; p.y = y; target.localPosition = p; }, endValue, duration), target);
        }

        public static Tweener DOScale(this Transform target, Vector3 endValue, float duration)
        {
            return Target(DOTween.To(() => target.localScale, x => target.localScale = x, endValue, duration), target);
        }

        public static Tweener DOScale(this Transform target, float endValue, float duration)
        {
            return target.DOScale(new Vector3(endValue, endValue, endValue), duration);
        }

        public static Tweener DOLookAt(this Transform target, Vector3 towards, float duration)
        {
            Quaternion from = Quaternion.identity, to = Quaternion.identity;
            // The start and end rotations are taken when the tween starts, as the getter is read then.
            return Target(DOTween.To(() => { from = target.rotation; to = Quaternion.LookRotation(towards - target.position); return 0f; },
                f => target.rotation = Quaternion.Slerp(from, to, f), 1f, duration), target);
        }

        public static Tweener DOBlendableScaleBy(this Transform target, Vector3 byValue, float duration)
        {
            return Target(new BlendTweener(byValue, duration, () => target.localScale, x => target.localScale = x), target);
        }
    }

    // Unity UI shortcuts (DOTween's UI module).
    public static class DOTweenModuleUI
    {
        static T Target<T>(T t, Object target) where T : Tween { t.target = target; return t; }

        public static Tweener DOFade(this CanvasGroup target, float endValue, float duration)
        {
            return Target(DOTween.To(() => target.alpha, x => target.alpha = x, endValue, duration), target);
        }

        public static Tweener DOFade(this Image target, float endValue, float duration)
        {
            return Target(DOTween.To(() => target.color.a, a => { Color c = target.color; c.a = a; target.color = c; }, endValue, duration), target);
        }

        public static Tweener DOColor(this Image target, Color endValue, float duration)
        {
            return Target(DOTween.To(() => target.color, x => target.color = x, endValue, duration), target);
        }

        public static Tweener DOColor(this Text target, Color endValue, float duration)
        {
            return Target(DOTween.To(() => target.color, x => target.color = x, endValue, duration), target);
        }

        public static Tweener DOSizeDelta(this RectTransform target, Vector2 endValue, float duration, bool snapping = false)
        {
            return Target(DOTween.To(() => target.sizeDelta, x => target.sizeDelta = x, endValue, duration), target);
        }

        public static Tweener DOAnchorPos(this RectTransform target, Vector2 endValue, float duration, bool snapping = false)
        {
            return Target(DOTween.To(() => target.anchoredPosition, x => target.anchoredPosition = x, endValue, duration), target);
        }
    }
}
