// Stand-in of DOTween: each tween moves its value linearly from where it is to the end value over
// its duration, as the player's frames pass; a finished tween is removed.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace DG.Tweening
{
    public class Tween
    {
        internal object target;
        internal Action<float> apply;
        internal float duration, elapsed;
        internal bool paused;
    }

    public class Tweener : Tween { }

    public static class DOTween
    {
        internal static readonly List<Tween> tweens = new List<Tween>();

        internal static Tweener To(object target, float duration, Action<float> apply)
        {
            var tween = new Tweener { target = target, duration = duration, apply = apply };
            tweens.Add(tween);
            return tween;
        }

        /// <summary>Runs after the scripts' updates, as DOTween's own component does; a tween made later in a frame first moves in the next.</summary>
        internal static void Update(float deltaTime)
        {
            foreach (Tween tween in tweens.Where(t => !t.paused).ToList())
            {
                tween.elapsed += deltaTime;
                // Progress is linear here, unlike DOTween, whose tweens ease with OutQuad by
                // default.
                float k = tween.elapsed >= tween.duration - 1e-4f ? 1 : tween.elapsed / tween.duration;
                tween.apply(k);
                if (k >= 1) tweens.Remove(tween);
            }
        }

        /// <summary>Running tweens jump to their end and are removed.</summary>
        public static void CompleteAll()
        {
            foreach (Tween tween in tweens.Where(t => !t.paused).ToList())
            {
                tween.apply(1);
                tweens.Remove(tween);
            }
        }

        /// <summary>The tweens still held run again from their start.</summary>
        public static void RestartAll()
        {
            foreach (Tween tween in tweens)
            {
                tween.elapsed = 0;
                tween.paused = false;
                tween.apply(0);
            }
        }
    }

    public static class ShortcutExtensions
    {
        static float Snap(float v, bool snapping) => snapping ? (float)Math.Round(v) : v;

        /// <summary>One axis from start to end; set writes it back without touching the others.</summary>
        static Tweener Axis(object target, float start, float end, float duration, bool snapping, Action<float> set)
            => DOTween.To(target, duration, k => set(Snap(start + (end - start) * k, snapping)));

        public static Tweener DOMove(this Transform t, Vector3 end, float duration, bool snapping = false)
        {
            Vector3 start = t.position;
            return DOTween.To(t, duration, k =>
            {
                Vector3 p = Vector3.Lerp(start, end, k);
                t.position = new Vector3(Snap(p.x, snapping), Snap(p.y, snapping), Snap(p.z, snapping));
            });
        }

        public static Tweener DOMoveX(this Transform t, float end, float duration, bool snapping = false)
            => Axis(t, t.position.x, end, duration, snapping, x => t.position = new Vector3(x, t.position.y, t.position.z));

        public static Tweener DOMoveY(this Transform t, float end, float duration, bool snapping = false)
            => Axis(t, t.position.y, end, duration, snapping, y => t.position = new Vector3(t.position.x, y, t.position.z));

        public static Tweener DOScale(this Transform t, Vector3 end, float duration)
        {
            Vector3 start = t.localScale;
            return DOTween.To(t, duration, k => t.localScale = Vector3.Lerp(start, end, k));
        }

        public static Tweener DORotateQuaternion(this Transform t, Quaternion end, float duration)
        {
            Quaternion start = t.rotation;
            return DOTween.To(t, duration, k => t.rotation = Quaternion.Lerp(start, end, k));
        }

        public static Tweener DOAnchorPosX(this RectTransform t, float end, float duration, bool snapping = false)
            => Axis(t, t.anchoredPosition.x, end, duration, snapping, x => t.anchoredPosition = new Vector2(x, t.anchoredPosition.y));

        public static Tweener DOAnchorPosY(this RectTransform t, float end, float duration, bool snapping = false)
            => Axis(t, t.anchoredPosition.y, end, duration, snapping, y => t.anchoredPosition = new Vector2(t.anchoredPosition.x, y));

        /// <summary>
        /// The complete argument is ignored and tweens are removed where they stand, whereas
        /// DOTween with complete true first jumps them to their end.
        /// </summary>
        public static int DOKill(this Transform t, bool complete = false) => DOTween.tweens.RemoveAll(x => ReferenceEquals(x.target, t));

        public static int DOPause(this Transform t)
        {
            List<Tween> own = DOTween.tweens.Where(x => ReferenceEquals(x.target, t) && !x.paused).ToList();
            own.ForEach(x => x.paused = true);
            return own.Count;
        }
    }
}
