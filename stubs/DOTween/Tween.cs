// Stand-in for DOTween (DG.Tweening, Demigiant): only the members this project calls.
// Tweens run on the engine stand-in's frame loop (a hidden DontDestroyOnLoad object's Update, Time.deltaTime).
using System;
using System.Collections.Generic;
using DG.Tweening.Core;

namespace DG.Tweening.Core
{
    public delegate T DOGetter<out T>();
    public delegate void DOSetter<in T>(T pNewValue);
}

namespace DG.Tweening
{
    public delegate void TweenCallback();

    public enum Ease { Unset, Linear, OutQuad, InBack }

    public abstract class Tween
    {
        internal float delay, duration, elapsedDelay, position;
        internal int loops = 1, loopIndex;
        internal Ease easeType = Ease.OutQuad;
        internal TweenCallback onStart, onUpdate, onComplete, onKill;
        internal UnityEngine.Object target;
        internal Sequence sequenceParent;
        internal bool active = true, started, completed;

        internal Tween() { TweenManager.Add(this); }

        internal float FullDuration { get { return loops < 0 ? float.PositiveInfinity : duration * loops; } }

        // Moves the tween to a time on its own timeline (loops included), firing its callbacks.
        internal void Goto(float to)
        {
            if (!active) return;
            if (!ReferenceEquals(target, null) && target == null) { Despawn(false); return; }
            if (!started)
            {
                started = true;
                Startup();
                if (onStart != null) onStart();
            }
            float full = FullDuration;
            if (to > full) to = full;
            int loop; float t;
            if (to >= full) { loop = loops - 1; t = duration; }
            else if (duration <= 0) { loop = 0; t = 0; }
            else { loop = (int)(to / duration); t = to - loop * duration; }
            // Each loop passed in this step first reaches its end, then the next one restarts.
            for (; loopIndex < loop; loopIndex++) { Apply(1); OnLoopRestart(); }
            position = to;
            Apply(duration <= 0 ? 1 : t / duration);
            if (onUpdate != null) onUpdate();
            if (to >= full && !completed)
            {
                completed = true;
                if (onComplete != null) onComplete();
            }
        }

        // One frame for a tween that is not nested: the delay first, then its timeline; kills it once complete.
        internal void Advance(float dt)
        {
            if (elapsedDelay < delay)
            {
                elapsedDelay += dt;
                if (elapsedDelay < delay) return;
                dt = elapsedDelay - delay;
                elapsedDelay = delay;
            }
            Goto(position + dt);
            // A complete tween is always killed here, as DOTween does by default; this stub has no
            // SetAutoKill to keep one alive.
            if (completed) Despawn(false);
        }

        internal void Despawn(bool complete)
        {
            if (!active) return;
            if (complete && !completed) Goto(loops < 0 ? duration * (loopIndex + 1) : FullDuration);
            active = false;
            OnDespawn();
            if (onKill != null) onKill();
        }

        internal virtual void Startup() { }
        internal virtual void OnLoopRestart() { }
        internal virtual void OnDespawn() { }
        internal abstract void Apply(float fraction);

        internal static float Evaluate(Ease ease, float t)
        {
            switch (ease)
            {
                case Ease.Linear: return t;
                case Ease.InBack: return t * t * (2.70158f * t - 1.70158f);
                default: return 1 - (1 - t) * (1 - t);
            }
        }
    }

    public abstract class Tweener : Tween { }

    // A tween of one value between the getter's value at start and the end value.
    internal sealed class TweenerCore<T> : Tweener
    {
        readonly DOGetter<T> getter;
        readonly DOSetter<T> setter;
        readonly Func<T, T, float, T> lerp;
        readonly T endValue;
        T startValue;

        internal TweenerCore(DOGetter<T> getter, DOSetter<T> setter, T endValue, float duration, Func<T, T, float, T> lerp)
        {
            this.getter = getter; this.setter = setter; this.endValue = endValue; this.duration = duration; this.lerp = lerp;
        }

        internal override void Startup() { startValue = getter(); }
        internal override void Apply(float fraction) { setter(lerp(startValue, endValue, Evaluate(easeType, fraction))); }
    }

    // A tween that adds the change of its value to what is there (blendable), restarting on each loop.
    internal sealed class BlendTweener : Tweener
    {
        readonly UnityEngine.Vector3 by;
        readonly Func<UnityEngine.Vector3> getter;
        readonly Action<UnityEngine.Vector3> setter;
        float applied;

        internal BlendTweener(UnityEngine.Vector3 by, float duration, Func<UnityEngine.Vector3> getter, Action<UnityEngine.Vector3> setter)
        {
            this.by = by; this.duration = duration; this.getter = getter; this.setter = setter;
        }

        internal override void OnLoopRestart() { applied = 0; }
        internal override void Apply(float fraction)
        {
            float e = Evaluate(easeType, fraction);
            setter(getter() + by * (e - applied));
            applied = e;
        }
    }

    public sealed class Sequence : Tween
    {
        sealed class Item { public float at; public Tween tween; public TweenCallback callback; public bool fired; }

        readonly List<Item> items = new List<Item>();
        internal float lastTweenInsertTime;

        internal Sequence() { easeType = Ease.Linear; }

        internal void Insert(float at, Tween t)
        {
            if (t == null || t.sequenceParent != null) return;
            TweenManager.Remove(t);
            t.sequenceParent = this;
            at += t.delay;
            t.delay = t.elapsedDelay = 0;
            lastTweenInsertTime = at;
            Add(new Item { at = at, tween = t });
            duration = Math.Max(duration, at + t.FullDuration);
        }

        internal void InsertCallback(float at, TweenCallback callback)
        {
            lastTweenInsertTime = at;
            Add(new Item { at = at, callback = callback });
            duration = Math.Max(duration, at);
        }

        internal void AppendInterval(float interval)
        {
            lastTweenInsertTime = duration;
            duration += interval;
        }

        void Add(Item item)
        {
            int i = items.Count;
            while (i > 0 && items[i - 1].at > item.at) i--;
            items.Insert(i, item);
        }

        internal override void OnLoopRestart()
        {
            foreach (Item it in items)
            {
                it.fired = false;
                if (it.tween != null) { it.tween.started = it.tween.completed = false; it.tween.position = 0; it.tween.loopIndex = 0; }
            }
        }

        internal override void Apply(float fraction)
        {
            float p = fraction * duration;
            foreach (Item it in items)
            {
                if (!active) return;
                if (p < it.at) break;
                if (it.callback != null)
                {
                    if (!it.fired) { it.fired = true; it.callback(); }
                }
                else if (!it.tween.completed)
                {
                    it.tween.Goto(Math.Min(p - it.at, it.tween.FullDuration));
                }
            }
        }

        internal override void OnDespawn()
        {
            foreach (Item it in items)
                if (it.tween != null) it.tween.Despawn(false);
        }
    }

    public static class DOTween
    {
        public static Sequence Sequence() { return new Sequence(); }

        public static Tweener To(DOGetter<float> getter, DOSetter<float> setter, float endValue, float duration)
        {
            return new TweenerCore<float>(getter, setter, endValue, duration, (a, b, e) => a + (b - a) * e);
        }

        public static Tweener To(DOGetter<int> getter, DOSetter<int> setter, int endValue, float duration)
        {
            return new TweenerCore<int>(getter, setter, endValue, duration, (a, b, e) => (int)Math.Round(a + (b - a) * e));
        }

        public static Tweener To(DOGetter<UnityEngine.Vector2> getter, DOSetter<UnityEngine.Vector2> setter, UnityEngine.Vector2 endValue, float duration)
        {
            return new TweenerCore<UnityEngine.Vector2>(getter, setter, endValue, duration, (a, b, e) => a + (b - a) * e);
        }

        public static Tweener To(DOGetter<UnityEngine.Vector3> getter, DOSetter<UnityEngine.Vector3> setter, UnityEngine.Vector3 endValue, float duration)
        {
            return new TweenerCore<UnityEngine.Vector3>(getter, setter, endValue, duration, (a, b, e) => a + (b - a) * e);
        }

        public static Tweener To(DOGetter<UnityEngine.Color> getter, DOSetter<UnityEngine.Color> setter, UnityEngine.Color endValue, float duration)
        {
            return new TweenerCore<UnityEngine.Color>(getter, setter, endValue, duration,
                (a, b, e) => new UnityEngine.Color(a.r + (b.r - a.r) * e, a.g + (b.g - a.g) * e, a.b + (b.b - a.b) * e, a.a + (b.a - a.a) * e));
        }
    }

    // Keeps the playing tweens and advances them from a hidden object's Update.
    internal static class TweenManager
    {
        static readonly List<Tween> tweens = new List<Tween>();
        static DOTweenComponent component;

        internal static void Add(Tween t)
        {
            if (component == null)
            {
                // The driver object is gone only when the engine was reset: the old world's tweens go with it.
                if (!ReferenceEquals(component, null)) tweens.Clear();
                UnityEngine.GameObject go = new UnityEngine.GameObject("[DOTween]");
                UnityEngine.Object.DontDestroyOnLoad(go);
                component = go.AddComponent<DOTweenComponent>();
            }
            tweens.Add(t);
        }

        internal static void Remove(Tween t) { tweens.Remove(t); }

        internal static void Update(float dt)
        {
            Tween[] now = tweens.ToArray();
            foreach (Tween t in now)
            {
                if (!t.active || t.sequenceParent != null) continue;
                try { t.Advance(dt); }
                catch (Exception e)
                {
                    // As DOTween's safe mode: a tween whose target or callback fails is killed, not the loop.
                    UnityEngine.Debug.LogWarning("DOTween: tween killed after an error: " + e);
                    t.Despawn(false);
                }
            }
            tweens.RemoveAll(t => !t.active);
        }
    }

    internal sealed class DOTweenComponent : UnityEngine.MonoBehaviour
    {
        /// <summary>
        /// Only scaled frame time drives tweens here; in DOTween, SetUpdate can choose unscaled
        /// time or another update loop, which this stub lacks.
        /// </summary>
        void Update() { TweenManager.Update(UnityEngine.Time.deltaTime); }
    }
}
