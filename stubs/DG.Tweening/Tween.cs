// A small working replacement of the DOTween API (DG.Tweening), written for this project; not DOTween's code.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace DG.Tweening
{
    public abstract class Tween
    {
        internal object target;
        internal Sequence parent;
        internal float duration, delay, elapsed;
        internal int loops = 1;
        internal LoopType loopType;
        internal Ease ease = DOTween.defaultEaseType;
        internal bool relative, killed, started, playing = true;
        internal TweenCallback onComplete;

        internal float Total { get { return loops < 0 ? float.PositiveInfinity : delay + duration * loops; } }

        /// <summary>
        /// DOTween's Kill takes a complete flag. This one only marks the tween killed, so values
        /// stay where they are and onComplete does not run.
        /// </summary>
        public void Kill() { killed = true; }

        internal void Update(float dt)
        {
            if (!playing) return;
            elapsed += dt;
            Goto(Math.Min(elapsed, Total));
            if (elapsed >= Total)
            {
                killed = true;
                if (onComplete != null) onComplete();
            }
        }

        internal void Goto(float time)
        {
            if (time < delay) return;
            if (!started) { started = true; Begin(); }
            float local = time - delay;
            int idx; float t;
            if (duration <= 0f) { idx = loops < 0 ? 0 : loops - 1; t = 1f; }
            else if (loops >= 0 && local >= duration * loops) { idx = loops - 1; t = 1f; }
            else { idx = (int)(local / duration); t = (local - idx * duration) / duration; }
            Apply(idx, t);
        }

        /// <summary>
        /// DOTween's Rewind takes an includeDelay flag. Here elapsed always returns to zero, so the
        /// delay is played again.
        /// </summary>
        internal void Rewind()
        {
            elapsed = 0f;
            playing = false;
            RewindValues();
        }

        internal abstract void Begin();
        internal abstract void Apply(int loop, float t);
        internal abstract void RewindValues();
    }

    public abstract class Tweener : Tween
    {
        internal bool hasValues;

        /// <summary>
        /// Unlike DOTween, there is no From(isRelative) overload. Relative counts only if
        /// SetRelative ran before From, because MakeFrom fixes the start value at once.
        /// </summary>
        public Tweener From() { MakeFrom(); return this; }

        internal virtual void MakeFrom() { }
        internal abstract void Set(float e);

        internal override void Apply(int loop, float t)
        {
            if (loopType == LoopType.Yoyo && loop % 2 == 1) t = 1f - t;
            Set(DOTween.Eval(ease, t));
        }

        internal override void RewindValues() { if (hasValues) Set(0f); }
    }

    internal sealed class Core<T> : Tweener
    {
        readonly T value;
        readonly Func<T> get;
        readonly Action<T> set;
        readonly Func<T, T, float, T> lerp;
        readonly Func<T, T, T> add;
        T start, end;

        internal Core(object target, float duration, T value, Func<T> get, Action<T> set,
            Func<T, T, float, T> lerp, Func<T, T, T> add)
        {
            this.target = target; this.duration = duration; this.value = value;
            this.get = get; this.set = set; this.lerp = lerp; this.add = add;
        }

        internal override void Begin()
        {
            if (hasValues) return;
            start = get();
            end = relative ? add(start, value) : value;
            hasValues = true;
        }

        internal override void MakeFrom()
        {
            end = get();
            start = relative ? add(end, value) : value;
            hasValues = true;
            set(start);
        }

        internal override void Set(float e) { set(lerp(start, end, e)); }
    }

    internal sealed class Shake : Tweener
    {
        readonly Transform tr;
        readonly Vector3[] points;
        Quaternion start;

        internal Shake(Transform tr, float duration, Vector3 strength, int vibrato, float randomness, bool fadeOut)
        {
            target = this.tr = tr; this.duration = duration;
            int n = Math.Max(1, vibrato);
            points = new Vector3[n + 2];
            for (int i = 0; i < n; i++)
            {
                float k = (i % 2 == 0 ? 1f : -1f) * (1f - UnityEngine.Random.value * Mathf.Clamp01(randomness / 180f));
                if (fadeOut) k *= (float)(n - i) / n;
                points[i + 1] = strength * k;
            }
        }

        internal override void Begin() { start = tr.localRotation; hasValues = true; }

        internal override void Set(float e)
        {
            float p = Mathf.Clamp01(e) * (points.Length - 1);
            int i = Math.Min((int)p, points.Length - 2);
            Vector3 offset = points[i] + (points[i + 1] - points[i]) * (p - i);
            tr.localRotation = start * Quaternion.Euler(offset);
        }
    }

    public sealed class Sequence : Tween
    {
        sealed class Item { public float pos; public Tween tween; public TweenCallback callback; public bool done; }

        readonly List<Item> items = new List<Item>();
        float lastStart;
        int loop;

        internal Sequence() { ease = Ease.Linear; }

        public Sequence Append(Tween t) { return Insert(duration, t); }

        public Sequence Join(Tween t) { return Insert(lastStart, t); }

        public Sequence AppendInterval(float interval) { duration += interval; return this; }

        public Sequence AppendCallback(TweenCallback callback)
        {
            items.Add(new Item { pos = duration, callback = callback });
            return this;
        }

        /// <summary>
        /// Private here, whereas DOTween's Sequence offers public Insert and Prepend methods.
        /// </summary>
        Sequence Insert(float pos, Tween t)
        {
            t.parent = this;
            DOTween.live.Remove(t);
            items.Add(new Item { pos = pos, tween = t });
            lastStart = pos;
            duration = Math.Max(duration, pos + t.Total);
            return this;
        }

        internal override void Begin() { }

        internal override void Apply(int idx, float t)
        {
            while (loop < idx)
            {
                Run(duration);
                foreach (Item it in items) it.done = false;
                loop++;
            }
            Run(t * duration);
        }

        void Run(float time)
        {
            for (int i = 0; i < items.Count; i++)
            {
                Item it = items[i];
                if (it.done || time < it.pos) continue;
                if (it.tween == null)
                {
                    it.done = true;
                    if (it.callback != null) it.callback();
                    continue;
                }
                if (it.tween.killed) { it.done = true; continue; }
                float local = time - it.pos;
                it.tween.Goto(Math.Min(local, it.tween.Total));
                if (local >= it.tween.Total)
                {
                    it.done = true;
                    if (it.tween.onComplete != null) it.tween.onComplete();
                }
            }
        }

        internal override void RewindValues()
        {
            loop = 0;
            foreach (Item it in items) it.done = false;
        }
    }

    public static class TweenSettingsExtensions
    {
        public static T Play<T>(this T t) where T : Tween { t.playing = true; return t; }
        public static T Pause<T>(this T t) where T : Tween { t.playing = false; return t; }
        public static T SetEase<T>(this T t, Ease ease) where T : Tween { t.ease = ease; return t; }
        public static T SetRelative<T>(this T t, bool isRelative = true) where T : Tween { t.relative = isRelative; return t; }
        public static T SetDelay<T>(this T t, float delay) where T : Tween { t.delay = delay; return t; }
        public static T OnComplete<T>(this T t, TweenCallback action) where T : Tween { t.onComplete = action; return t; }

        public static T SetLoops<T>(this T t, int loops, LoopType loopType = LoopType.Restart) where T : Tween
        {
            t.loops = loops;
            t.loopType = loopType;
            return t;
        }
    }
}
