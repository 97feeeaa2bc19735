// A small working replacement of the DOTween API (DG.Tweening), written for this project; not DOTween's code.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace DG.Tweening
{
    public delegate void TweenCallback();

    /// <summary>
    /// Only five of DOTween's many Ease values exist here.
    /// </summary>
    public enum Ease { Linear, InOutSine, OutSine, OutQuad, OutBack }

    /// <summary>
    /// DOTween's Incremental loop type is absent.
    /// </summary>
    public enum LoopType { Restart, Yoyo }

    /// <summary>
    /// Only Fast exists, so DORotate here cannot use DOTween's FastBeyond360, WorldAxisAdd or
    /// LocalAxisAdd modes.
    /// </summary>
    public enum RotateMode { Fast }

    public static class DOTween
    {
        public static Ease defaultEaseType = Ease.OutQuad;

        internal static readonly List<Tween> live = new List<Tween>();
        static TweenRunner runner;

        public static Sequence Sequence() { return Add(new Sequence()); }

        internal static T Add<T>(T t) where T : Tween
        {
            if (runner == null)
            {
                live.Clear();
                runner = new GameObject("[DOTween]").AddComponent<TweenRunner>();
            }
            live.Add(t);
            return t;
        }

        internal static void Step(float dt)
        {
            foreach (Tween t in live.ToArray())
            {
                if (t.killed || t.parent != null) continue;
                if (t.target is UnityEngine.Object o && o == null) { t.killed = true; continue; }
                t.Update(dt);
            }
            live.RemoveAll(t => t.killed || t.parent != null);
        }

        internal static void ForTarget(object target, Action<Tween> action)
        {
            foreach (Tween t in live.ToArray())
                if (!t.killed && t.parent == null && t.target == target) action(t);
        }

        internal static float Eval(Ease ease, float t)
        {
            switch (ease)
            {
                case Ease.InOutSine: return -(Mathf.Cos(Mathf.PI * t) - 1f) / 2f;
                case Ease.OutSine: return Mathf.Sin(t * Mathf.PI / 2f);
                case Ease.OutQuad: return 1f - (1f - t) * (1f - t);
                case Ease.OutBack:
                    const float c1 = 1.70158f;
                    float u = t - 1f;
                    return 1f + (c1 + 1f) * u * u * u + c1 * u * u;
                default: return t;
            }
        }
    }

    internal sealed class TweenRunner : MonoBehaviour
    {
        void Update() { DOTween.Step(Time.deltaTime); }
    }
}
