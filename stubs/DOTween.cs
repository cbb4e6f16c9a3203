// Stand-in for the DOTween library: a small working replacement for the parts the game calls
// (DOFade on Text and SpriteRenderer, DOShakePosition, SetLoops, and the Tween members that
// DOTween.CY.cs reads). Tweens advance every frame in scaled time, leave their target as it is in
// a frame with no scaled time, end inactive when complete, and are killed when their target is
// destroyed.
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace DG.Tweening
{
    public enum LoopType { Restart, Yoyo, Incremental }

    public class Tween
    {
        internal UnityEngine.Object target;
        internal float duration;
        internal int loops = 1;
        internal Action startup;
        internal Action<float> apply;
        float elapsed;
        int completedLoops;
        bool complete;

        public bool active { get; private set; } = true;
        public bool playedOnce { get; private set; }
        /// <summary>Seconds into the current loop.</summary>
        public float position => elapsed;
        public bool IsComplete() => complete;
        public int CompletedLoops() => completedLoops;

        /// <summary>
        /// loopType is ignored in this stub, so every loop restarts from its start value; in
        /// DOTween, Yoyo plays every second loop backward and Incremental starts each loop where
        /// the last one ended.
        /// </summary>
        public Tween SetLoops(int loops, LoopType loopType)
        {
            this.loops = loops;
            return this;
        }

        internal void Update(float deltaTime)
        {
            if (!active) return;
            if (target == null) { active = false; return; }
            if (deltaTime <= 0) return;
            if (!playedOnce) { playedOnce = true; startup(); }
            elapsed += deltaTime;
            while (elapsed >= duration)
            {
                apply(1);
                completedLoops++;
                if (loops >= 0 && completedLoops >= loops)
                {
                    elapsed = duration;
                    complete = true;
                    active = false;
                    return;
                }
                elapsed = duration > 0 ? elapsed - duration : 0;
                startup();
                if (duration <= 0) return;
            }
            apply(elapsed / duration);
        }
    }

    public class Tweener : Tween { }

    public static class DOTween
    {
        static readonly List<Tween> tweens = new List<Tween>();

        internal static Tweener To(UnityEngine.Object target, float duration, Action startup, Action<float> apply)
        {
            var tween = new Tweener { target = target, duration = duration, startup = startup, apply = apply };
            tweens.Add(tween);
            return tween;
        }

        internal static void Update(float deltaTime)
        {
            foreach (Tween tween in tweens.ToArray()) tween.Update(deltaTime);
            tweens.RemoveAll(t => !t.active);
        }

        internal static void Clear() => tweens.Clear();
    }

    public static class ShortcutExtensions
    {
        static Tweener Fade(UnityEngine.Object target, Func<Color> get, Action<Color> set, float endValue, float duration)
        {
            float from = 0;
            return DOTween.To(target, duration, () => from = get().a, p =>
            {
                Color c = get();
                c.a = from + (endValue - from) * p;
                set(c);
            });
        }

        public static Tweener DOFade(this Text target, float endValue, float duration) =>
            Fade(target, () => target.color, c => target.color = c, endValue, duration);

        public static Tweener DOFade(this SpriteRenderer target, float endValue, float duration) =>
            Fade(target, () => target.color, c => target.color = c, endValue, duration);

        /// <summary>Moves the target by random offsets within strength, then back to where it started.</summary>
        public static Tweener DOShakePosition(this Transform target, float duration, Vector3 strength, int vibrato = 10, float randomness = 90, bool snapping = false, bool fadeOut = true)
        {
            // vibrato, randomness and snapping are ignored in this stub, which draws a fresh
            // random offset every frame; DOTween uses vibrato to set how many shakes happen and
            // snapping to round positions to whole numbers.
            Vector3 applied = Vector3.zero;
            return DOTween.To(target, duration, () => applied = Vector3.zero, p =>
            {
                float scale = p >= 1 ? 0 : fadeOut ? 1 - p : 1;
                var offset = new Vector3(UnityEngine.Random.Range(-strength.x, strength.x), UnityEngine.Random.Range(-strength.y, strength.y), UnityEngine.Random.Range(-strength.z, strength.z)) * scale;
                target.position += offset - applied;
                applied = offset;
            });
        }
    }
}
