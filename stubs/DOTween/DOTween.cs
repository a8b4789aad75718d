// Stand-in for DOTween: tweens with no time passing. In the host's frame step each playing tween calls
// OnPlay, takes its end value and calls OnComplete; tweens made during that step wait for the next frame.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace DG.Tweening
{
    public delegate void TweenCallback();

    public abstract class Tween
    {
        internal TweenCallback onPlay, onComplete;
        internal bool paused;

        protected Tween() => DOTween.tweens.Add(this);

        protected abstract void End();

        internal void Run()
        {
            onPlay?.Invoke();
            End();
            onComplete?.Invoke();
        }
    }

    public sealed class Tweener : Tween
    {
        readonly Action end;

        internal Tweener(Action end) => this.end = end;

        protected override void End() => end();
    }

    /// <summary>Plays when Play() is called: each step (an appended tween and those joined to it) in order.</summary>
    public sealed class Sequence : Tween
    {
        readonly List<List<Tween>> steps = new List<List<Tween>>();

        /// <summary>
        /// A sequence here starts paused and runs only after Play(), unlike DOTween, which by
        /// default starts a new sequence on its own.
        /// </summary>
        internal Sequence() => paused = true;

        public Sequence Append(Tween tween)
        {
            DOTween.tweens.Remove(tween);
            steps.Add(new List<Tween> { tween });
            return this;
        }

        public Sequence Join(Tween tween)
        {
            DOTween.tweens.Remove(tween);
            steps[steps.Count - 1].Add(tween);
            return this;
        }

        protected override void End() => steps.ForEach(step => step.ForEach(t => t.Run()));
    }

    public static class DOTween
    {
        internal static readonly List<Tween> tweens = new List<Tween>();

        public static Sequence Sequence() => new Sequence();

        internal static void Step()
        {
            var playing = tweens.FindAll(t => !t.paused);
            tweens.RemoveAll(playing.Contains);
            playing.ForEach(t => t.Run());
        }
    }

    public static class TweenSettingsExtensions
    {
        public static T OnPlay<T>(this T tween, TweenCallback action) where T : Tween { tween.onPlay = action; return tween; }
        public static T OnComplete<T>(this T tween, TweenCallback action) where T : Tween { tween.onComplete = action; return tween; }
        public static T Pause<T>(this T tween) where T : Tween { tween.paused = true; return tween; }
        public static T Play<T>(this T tween) where T : Tween { tween.paused = false; return tween; }
    }

    public static class ShortcutExtensions
    {
        /// <summary>
        /// The duration is ignored here and the end value is set at once in the next frame's step,
        /// unlike DOTween, which moves the value over the given duration.
        /// </summary>
        public static Tweener DOAnchorPosX(this RectTransform target, float endValue, float duration)
            => new Tweener(() => target.anchoredPosition.x = endValue);
        public static Tweener DOAnchorPosY(this RectTransform target, float endValue, float duration)
            => new Tweener(() => target.anchoredPosition.y = endValue);
        public static Tweener DOLocalMoveX(this Transform target, float endValue, float duration)
            => new Tweener(() => target.localPosition.x = endValue);
        public static Tweener DOScaleX(this Transform target, float endValue, float duration)
            => new Tweener(() => target.localScale.x = endValue);
        public static Tweener DOFade(this CanvasGroup target, float endValue, float duration)
            => new Tweener(() => target.alpha = endValue);
        public static Tweener DOFade(this AudioSource target, float endValue, float duration)
            => new Tweener(() => target.volume = endValue);
    }
}
