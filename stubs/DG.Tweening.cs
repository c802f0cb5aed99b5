// Stand-in for DOTween (DG.Tweening), not its code: a tween moves its value linearly each frame of the engine
// stand-in and ends with onComplete; one whose target is destroyed is killed. Only the members the scripts call.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

namespace DG.Tweening
{
    public class Tween
    {
        static readonly List<Tween> running = new List<Tween>();
        object target;
        float duration, elapsed;
        Action<float> apply;
        public Action onComplete;

        internal bool active => running.Contains(this);
        public void Kill() => running.Remove(this);
        internal static void KillAll(object target) => running.RemoveAll(t => t.target == target);
        internal static bool Any(object target) => running.Exists(t => t.target == target);

        internal static Tween To(object target, float duration, Action<float> apply)
        {
            var t = new Tween { target = target, duration = duration, apply = apply };
            running.Add(t);
            return t;
        }

        internal static void Tick(float dt)
        {
            foreach (var t in running.ToList())
            {
                if (!t.active) continue;
                if (t.target is UnityEngine.Object o && o == null)
                {
                    t.Kill();
                    continue;
                }
                t.elapsed += dt;
                bool done = t.elapsed + 1e-4f >= t.duration;
                // Progress here is always linear, while DOTween eases with OutQuad by default
                // unless another ease is set.
                t.apply(done ? 1 : t.elapsed / t.duration);
                if (!done) continue;
                t.Kill();
                Engine.Try(() => t.onComplete?.Invoke());
            }
        }
    }

    public static class DOTween
    {
        public static bool IsTweening(object target) => Tween.Any(target);
    }

    public static class ShortcutExtensions
    {
        public static Tween DOMove(this Transform t, Vector3 to, float duration)
        {
            var from = t.position;
            return Tween.To(t, duration, p => t.position = from + (to - from) * p);
        }

        public static Tween DOColor(this SpriteRenderer r, Color to, float duration)
        {
            var from = r.color;
            return Tween.To(r, duration, p => r.color = Color.Lerp(from, to, p));
        }

        public static Tween DOFade(this CanvasGroup g, float to, float duration)
        {
            var from = g.alpha;
            return Tween.To(g, duration, p => g.alpha = from + (to - from) * p);
        }

        public static Tween DOFade(this Image i, float to, float duration)
        {
            var from = i.color;
            return Tween.To(i, duration, p => i.color = new Color(from.r, from.g, from.b, from.a + (to - from.a) * p));
        }

        /// <summary>
        /// snapping is ignored here; in DOTween, true rounds the slider's value to whole numbers as
        /// it tweens.
        /// </summary>
        public static Tween DOValue(this Slider s, float to, float duration, bool snapping = false)
        {
            var from = s.value;
            return Tween.To(s, duration, p => s.value = from + (to - from) * p);
        }

        public static void DOKill(this Component target) => Tween.KillAll(target);
        public static bool IsActive(this Tween t) => t != null && t.active;
    }
}
