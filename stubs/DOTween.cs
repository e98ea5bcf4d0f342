// Stand-in for the DOTween tweening library (DG.Tweening), the parts the scripts call (the library is not available here).
// Tweens advance each frame in the player loop (Host.Updated) by Time.deltaTime and set their target's value.
using System;
using System.Collections.Generic;
using DG.Tweening.Core;
using UnityEngine;
using UnityEngine.UI;

namespace DG.Tweening
{
    public delegate void TweenCallback();

    /// <summary>
    /// Only Linear and OutQuad exist here, while DOTween's Ease has many more curves; OutQuad is
    /// the default in both.
    /// </summary>
    public enum Ease { Linear, OutQuad }

    public enum RotateMode { Fast, FastBeyond360 }

    public abstract class Tween
    {
        static readonly List<Tween> s_Running = new List<Tween>();
        static bool s_Hooked;

        public TweenCallback onComplete;
        internal float m_Duration;
        internal int m_Loops = 1;
        internal Ease m_Ease = Ease.OutQuad;
        internal UnityEngine.Object m_Target;
        float m_Elapsed;
        int m_DoneLoops;
        bool m_Started, m_Paused, m_Killed;

        protected Tween(UnityEngine.Object target, float duration)
        {
            m_Target = target;
            m_Duration = duration;
            if (!s_Hooked) { s_Hooked = true; Host.Updated += Tick; }
            s_Running.Add(this);
        }

        static void Tick()
        {
            foreach (Tween t in s_Running.ToArray()) t.Advance(Time.deltaTime);
            s_Running.RemoveAll(t => t.m_Killed);
        }

        internal abstract void Startup();
        internal abstract void Apply(float t);

        float Eased(float t) => m_Ease == Ease.Linear ? t : t * (2 - t);

        void Advance(float dt)
        {
            if (m_Killed || m_Paused) return;
            // A tween whose target was destroyed dies with it.
            if (m_Target == null) { m_Killed = true; return; }
            if (!m_Started) { m_Started = true; Startup(); }
            m_Elapsed += dt;
            if (m_Elapsed < m_Duration) { Apply(Eased(m_Elapsed / m_Duration)); return; }
            if (m_Loops < 0 || ++m_DoneLoops < m_Loops)
            {
                m_Elapsed = m_Duration > 0 ? m_Elapsed % m_Duration : 0;
                Apply(Eased(m_Duration > 0 ? m_Elapsed / m_Duration : 1));
                return;
            }
            Finish();
        }

        void Finish()
        {
            Apply(1);
            m_Killed = true;
            onComplete?.Invoke();
        }

        public void Kill(bool complete = false)
        {
            if (complete) Complete();
            m_Killed = true;
        }

        // Jumps to the end value and runs onComplete, once.
        public void Complete()
        {
            if (m_Killed) return;
            if (!m_Started) { m_Started = true; Startup(); }
            Finish();
        }

        /// <summary>
        /// Pause only sets a flag and returns nothing here, while DOTween's Pause returns the tween
        /// so calls can be chained.
        /// </summary>
        public void Pause() => m_Paused = true;
    }

    public abstract class Tweener : Tween
    {
        protected Tweener(UnityEngine.Object target, float duration) : base(target, duration) { }
    }

    public static class TweenSettingsExtensions
    {
        // -1 repeats without end.
        public static T SetLoops<T>(this T t, int loops) where T : Tween { t.m_Loops = loops; return t; }
        public static T SetEase<T>(this T t, Ease ease) where T : Tween { t.m_Ease = ease; return t; }
        public static T OnComplete<T>(this T t, TweenCallback action) where T : Tween { t.onComplete = action; return t; }
    }

    public static class ShortcutExtensions
    {
        static TweenerCore<float> To(UnityEngine.Object target, Func<float> get, Action<float> set, float end, float duration) =>
            new TweenerCore<float>(target, get, set, end, duration, Mathf.LerpUnclamped);
        static TweenerCore<Vector3> To(UnityEngine.Object target, Func<Vector3> get, Action<Vector3> set, Vector3 end, float duration) =>
            new TweenerCore<Vector3>(target, get, set, end, duration, Vector3.LerpUnclamped);

        public static TweenerCore<float> DOFade(this CanvasGroup g, float endValue, float duration) =>
            To(g, () => g.alpha, v => g.alpha = v, endValue, duration);

        public static TweenerCore<float> DOFade(this AudioSource s, float endValue, float duration) =>
            To(s, () => s.volume, v => s.volume = v, endValue, duration);

        public static TweenerCore<float> DOFillAmount(this Image image, float endValue, float duration) =>
            To(image, () => image.fillAmount, v => image.fillAmount = v, endValue, duration);

        // Types the string out from the start, a character at a time.
        public static TweenerCore<string> DOText(this Text text, string endValue, float duration, bool richTextEnabled = true) =>
            new TweenerCore<string>(text, () => text.text, v => text.text = v, endValue, duration,
                (a, b, t) => b.Substring(0, Mathf.Clamp(Mathf.RoundToInt(b.Length * t), 0, b.Length)));

        public static TweenerCore<float> DOAnchorPosX(this RectTransform rt, float endValue, float duration) =>
            To(rt, () => rt.anchoredPosition.x, v => rt.anchoredPosition = new Vector2(v, rt.anchoredPosition.y), endValue, duration);

        public static TweenerCore<float> DOAnchorPosY(this RectTransform rt, float endValue, float duration) =>
            To(rt, () => rt.anchoredPosition.y, v => rt.anchoredPosition = new Vector2(rt.anchoredPosition.x, v), endValue, duration);

        // Moves to endValue while hopping numJumps times jumpPower high.
        public static TweenerCore<Vector3> DOJumpAnchorPos(this RectTransform rt, Vector2 endValue, float jumpPower, int numJumps, float duration)
        {
            var tw = new TweenerCore<Vector3>(rt, () => rt.anchoredPosition, v => rt.anchoredPosition = v, endValue, duration,
                (a, b, t) => Vector3.LerpUnclamped(a, b, t) + Vector3.up * jumpPower * Mathf.Abs(Mathf.Sin(Mathf.PI * numJumps * t)));
            tw.m_Ease = Ease.Linear;
            return tw;
        }

        // Swings the scale by punch and back, vibrato half-swings shrinking to the start value.
        public static TweenerCore<Vector3> DOPunchScale(this Transform t, Vector3 punch, float duration, int vibrato = 10, float elasticity = 1f)
        {
            var tw = new TweenerCore<Vector3>(t, () => t.localScale, v => t.localScale = v, punch, duration, (a, b, f) =>
            {
                float s = Mathf.Sin(f * Mathf.PI * vibrato);
                return a + b * ((s < 0 ? s * elasticity : s) * (1 - f));
            });
            tw.m_Ease = Ease.Linear;
            return tw;
        }

        public static TweenerCore<Vector3> DOScale(this Transform t, Vector3 endValue, float duration) =>
            To(t, () => t.localScale, v => t.localScale = v, endValue, duration);

        public static TweenerCore<Vector3> DOLocalMove(this Transform t, Vector3 endValue, float duration, bool snapping = false) =>
            To(t, () => t.localPosition,
                v => t.localPosition = snapping ? new Vector3(Mathf.Round(v.x), Mathf.Round(v.y), Mathf.Round(v.z)) : v, endValue, duration);

        public static TweenerCore<float> DOLocalMoveX(this Transform t, float endValue, float duration) =>
            To(t, () => t.localPosition.x, v => t.localPosition = new Vector3(v, t.localPosition.y, t.localPosition.z), endValue, duration);

        public static TweenerCore<float> DOLocalMoveY(this Transform t, float endValue, float duration) =>
            To(t, () => t.localPosition.y, v => t.localPosition = new Vector3(t.localPosition.x, v, t.localPosition.z), endValue, duration);

        public static TweenerCore<float> DOMoveY(this Transform t, float endValue, float duration) =>
            To(t, () => t.position.y, v => t.position = new Vector3(t.position.x, v, t.position.z), endValue, duration);

        // Fast turns each axis the short way round; FastBeyond360 turns by the whole difference (-360 is a full turn).
        public static TweenerCore<Vector3> DOLocalRotate(this Transform t, Vector3 endValue, float duration, RotateMode mode = RotateMode.Fast)
        {
            var tw = new TweenerCore<Vector3>(t, () => t.localEulerAngles, v => t.localRotation = Quaternion.Euler(v), endValue, duration, Vector3.LerpUnclamped);
            if (mode == RotateMode.Fast) tw.m_Adjust = (a, b) => new Vector3(Near(a.x, b.x), Near(a.y, b.y), Near(a.z, b.z));
            return tw;
        }

        static float Near(float from, float to) => from + (Mathf.Repeat(to - from + 180, 360) - 180);
    }
}

namespace DG.Tweening.Core
{
    // A tween of one value of type T, read at the first update and set every frame after.
    public class TweenerCore<T> : Tweener
    {
        readonly Func<T> m_Get;
        readonly Action<T> m_Set;
        readonly Func<T, T, float, T> m_Lerp;
        internal Func<T, T, T> m_Adjust;
        T m_Start, m_End;

        internal TweenerCore(UnityEngine.Object target, Func<T> get, Action<T> set, T end, float duration, Func<T, T, float, T> lerp)
            : base(target, duration)
        {
            m_Get = get;
            m_Set = set;
            m_End = end;
            m_Lerp = lerp;
        }

        internal override void Startup()
        {
            m_Start = m_Get();
            if (m_Adjust != null) m_End = m_Adjust(m_Start, m_End);
        }

        internal override void Apply(float t) => m_Set(m_Lerp(m_Start, m_End, t));
    }
}
