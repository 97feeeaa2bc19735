// A small working replacement of the DOTween API (DG.Tweening), written for this project; not DOTween's code.
using System;
using UnityEngine;
using UnityEngine.UI;

namespace DG.Tweening
{
    public static class ShortcutExtensions
    {
        static Tweener Float(object target, float duration, float value, Func<float> get, Action<float> set)
        {
            return DOTween.Add(new Core<float>(target, duration, value, get, set, (a, b, t) => a + (b - a) * t, (a, b) => a + b));
        }

        static Tweener Alpha(object target, float duration, float value, Func<Color> get, Action<Color> set)
        {
            return Float(target, duration, value, () => get().a, a => { Color c = get(); c.a = a; set(c); });
        }

        public static Tweener DOMoveX(this Transform target, float endValue, float duration)
        {
            return Float(target, duration, endValue, () => target.position.x,
                v => { Vector3 p = target.position; p.x = v; target.position = p; });
        }

        public static Tweener DOMoveY(this Transform target, float endValue, float duration)
        {
            return Float(target, duration, endValue, () => target.position.y,
                v => { Vector3 p = target.position; p.y = v; target.position = p; });
        }

        public static Tweener DOScale(this Transform target, float endValue, float duration)
        {
            return DOTween.Add(new Core<Vector3>(target, duration, new Vector3(endValue, endValue, endValue),
                () => target.localScale, v => target.localScale = v, (a, b, t) => a + (b - a) * t, (a, b) => a + b));
        }

        public static Tweener DOShakeRotation(this Transform target, float duration, Vector3 strength, int vibrato = 10,
            float randomness = 90f, bool fadeOut = true)
        {
            return DOTween.Add(new Shake(target, duration, strength, vibrato, randomness, fadeOut));
        }

        public static Tweener DORotate(this Rigidbody target, Vector3 endValue, float duration, RotateMode mode = RotateMode.Fast)
        {
            return DOTween.Add(new Core<Quaternion>(target, duration, Quaternion.Euler(endValue),
                () => target.rotation, q => target.MoveRotation(q), (a, b, t) => Quaternion.Lerp(a, b, t), (a, b) => a * b));
        }

        public static Tweener DOFade(this SpriteRenderer target, float endValue, float duration)
        {
            return Alpha(target, duration, endValue, () => target.color, c => target.color = c);
        }

        public static Tweener DOFade(this Image target, float endValue, float duration)
        {
            return Alpha(target, duration, endValue, () => target.color, c => target.color = c);
        }

        public static Tweener DOFade(this CanvasGroup target, float endValue, float duration)
        {
            return Float(target, duration, endValue, () => target.alpha, a => target.alpha = a);
        }

        public static Tweener DOColor(this Image target, Color endValue, float duration)
        {
            return DOTween.Add(new Core<Color>(target, duration, endValue, () => target.color, c => target.color = c,
                (a, b, t) => new Color(a.r + (b.r - a.r) * t, a.g + (b.g - a.g) * t, a.b + (b.b - a.b) * t, a.a + (b.a - a.a) * t),
                (a, b) => new Color(a.r + b.r, a.g + b.g, a.b + b.b, a.a + b.a)));
        }

        /// <summary>
        /// In DOTween these four return the number of tweens they affected, and DOKill also takes a
        /// complete flag that first jumps tweens to their end. Here they return nothing, and DOKill
        /// only marks the tweens killed. Each acts only on tweens whose target is this exact
        /// component and that are not nested in a Sequence.
        /// </summary>
        public static void DOKill(this Component target) { DOTween.ForTarget(target, t => t.Kill()); }
        public static void DOPause(this Component target) { DOTween.ForTarget(target, t => t.Pause()); }
        public static void DOPlay(this Component target) { DOTween.ForTarget(target, t => t.Play()); }
        public static void DORewind(this Component target) { DOTween.ForTarget(target, t => t.Rewind()); }
    }
}
