// Stand-in for DOTween (DG.Tweening): each DO* shortcut that src/ calls changes its target linearly
// over the duration in the frame loop, then sets the end value and runs OnComplete. The tweens run
// from a behaviour on an object of their own; a tween whose target is destroyed stops.
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace DG.Tweening.Plugins.Options
{
    public struct FloatOptions { }
}

namespace DG.Tweening
{
    public delegate void TweenCallback();

    public class Tween
    {
        internal UnityEngine.Object target;
        internal float duration, elapsed;
        internal Action<float> apply;
        internal TweenCallback onComplete;
    }

    public class Tweener : Tween { }

    public static class TweenSettingsExtensions
    {
        public static T OnComplete<T>(this T tween, TweenCallback action) where T : Tween
        {
            tween.onComplete = action;
            return tween;
        }
    }

    public class DOTweenRunner : MonoBehaviour
    {
        static readonly List<Tween> tweens = new List<Tween>();
        static DOTweenRunner runner;

        internal static Tweener Add(UnityEngine.Object target, float duration, Action<float> apply)
        {
            if (runner == null) runner = new GameObject("[DOTween]").AddComponent<DOTweenRunner>();
            Tweener tween = new Tweener { target = target, duration = duration, apply = apply };
            tweens.Add(tween);
            return tween;
        }

        void Update()
        {
            foreach (Tween tween in tweens.ToArray())
            {
                if (tween.target == null) { tweens.Remove(tween); continue; }
                tween.elapsed += Time.deltaTime;
                // Progress rises linearly with elapsed time, so half the duration gives the
                // halfway value; DOTween's default ease is OutQuad, which covers more of the
                // change early.
                float k = tween.duration <= 0 ? 1 : Math.Min(1, tween.elapsed / tween.duration);
                Host.Guard(() => tween.apply(k));
                if (k < 1) continue;
                tweens.Remove(tween);
                if (tween.onComplete != null) Host.Guard(() => tween.onComplete());
            }
        }
    }

    public static class ShortcutExtensions
    {
        static Tweener To(UnityEngine.Object target, float duration, Action<float> apply) => DOTweenRunner.Add(target, duration, apply);
        static float Lerp(float a, float b, float k) => a + (b - a) * k;

        public static Tweener DOScale(this Transform t, Vector3 end, float duration)
        {
            Vector3 s = t.localScale;
            return To(t, duration, k => t.localScale = Vector3.Lerp(s, end, k));
        }
        public static Tweener DOScaleX(this Transform t, float end, float duration)
        {
            float s = t.localScale.x;
            return To(t, duration, k => t.localScale = new Vector3(Lerp(s, end, k), t.localScale.y, t.localScale.z));
        }
        public static Tweener DOScaleY(this Transform t, float end, float duration)
        {
            float s = t.localScale.y;
            return To(t, duration, k => t.localScale = new Vector3(t.localScale.x, Lerp(s, end, k), t.localScale.z));
        }
        public static Tweener DOMove(this Transform t, Vector3 end, float duration)
        {
            Vector3 s = t.position;
            return To(t, duration, k => t.position = Vector3.Lerp(s, end, k));
        }
        public static Tweener DOMoveX(this Transform t, float end, float duration)
        {
            float s = t.position.x;
            return To(t, duration, k => t.position = new Vector3(Lerp(s, end, k), t.position.y, t.position.z));
        }
        public static Tweener DOLocalMove(this Transform t, Vector3 end, float duration)
        {
            Vector3 s = t.localPosition;
            return To(t, duration, k => t.localPosition = Vector3.Lerp(s, end, k));
        }
        public static Tweener DOLocalMoveX(this Transform t, float end, float duration)
        {
            float s = t.localPosition.x;
            return To(t, duration, k => t.localPosition = new Vector3(Lerp(s, end, k), t.localPosition.y, t.localPosition.z));
        }
        public static Tweener DOLocalMoveY(this Transform t, float end, float duration)
        {
            float s = t.localPosition.y;
            return To(t, duration, k => t.localPosition = new Vector3(t.localPosition.x, Lerp(s, end, k), t.localPosition.z));
        }
        public static Tweener DORotate(this Transform t, Vector3 end, float duration)
        {
            Vector3 s = t.eulerAngles;
            // Each Euler angle is interpolated on its own from the current value, which can take
            // the long way round; DOTween's default Fast mode takes the shortest route.
            return To(t, duration, k => t.rotation = Quaternion.Euler(Vector3.Lerp(s, end, k)));
        }
        public static Tweener DOFade(this SpriteRenderer r, float end, float duration)
        {
            float s = r.color.a;
            return To(r, duration, k => r.color = new Color(r.color.r, r.color.g, r.color.b, Lerp(s, end, k)));
        }
        public static Tweener DOFade(this Graphic g, float end, float duration)
        {
            float s = g.color.a;
            return To(g, duration, k => g.color = new Color(g.color.r, g.color.g, g.color.b, Lerp(s, end, k)));
        }
        /// <summary>Types the string out.</summary>
        public static Tweener DOText(this Text t, string end, float duration, bool richTextEnabled = true) =>
            To(t, duration, k => t.text = end.Substring(0, (int)Math.Round(end.Length * k)));
        public static Tweener DOFloat(this Material m, float end, string property, float duration)
        {
            float s = m.GetFloat(property);
            return To(m, duration, k => m.SetFloat(property, Lerp(s, end, k)));
        }
        public static Tweener DOFillAmount(this Image i, float end, float duration)
        {
            float s = i.fillAmount;
            return To(i, duration, k => i.fillAmount = Lerp(s, end, k));
        }
    }
}
