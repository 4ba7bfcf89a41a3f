// DOTween replacement, doing the real work for the members that src/ calls: DOMove, DOJump,
// DORotate, DOScale, DOPause, DORewind and DOKill, with SetEase, SetDelay, SetLoops and OnStepComplete. It ticks itself
// from an object that it makes and keeps across scene loads. The project's own
// src/DG/Tweening/DOTweenAnimationExtensions.cs stays beside it.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace DG.Tweening
{
    // OutQuad is the ease a tween has until SetEase changes it.
    public enum Ease { OutQuad, Linear, OutBack, OutBounce, InBounce }
    public enum LoopType { Restart, Yoyo }
    public enum RotateMode { Fast, WorldAxisAdd }
    public delegate void TweenCallback();

    public class Tweener
    {
        static readonly List<Tweener> all = new List<Tweener>();
        static Ticker ticker;
        readonly Transform target;
        readonly float duration;
        readonly Action start;
        readonly Action<float> apply;
        float delay;
        Ease ease = Ease.OutQuad;
        int loops = 1, steps;
        LoopType loopType;
        TweenCallback onStep;
        double elapsed;
        bool started, paused, done;

        // start reads the start value, once the delay is over; apply sets the eased progress.
        internal Tweener(Transform target, float duration, Action start, Action<float> apply)
        {
            this.target = target; this.duration = duration; this.start = start; this.apply = apply;
            all.Add(this);
            if (!ticker)
            {
                var go = new GameObject("[DOTween]");
                UnityEngine.Object.DontDestroyOnLoad(go);
                ticker = go.AddComponent<Ticker>();
            }
        }

        public Tweener SetEase(Ease ease) { this.ease = ease; return this; }
        public Tweener SetDelay(float delay) { this.delay = delay; return this; }
        // -1 loops for ever.
        public Tweener SetLoops(int loops, LoopType loopType = LoopType.Restart) { this.loops = loops; this.loopType = loopType; return this; }
        public Tweener OnStepComplete(TweenCallback action) { onStep = action; return this; }

        internal static int Pause(Transform target)
        {
            int n = 0;
            foreach (var t in all) if (t.target == target && !t.paused) { t.paused = true; n++; }
            return n;
        }

        // Rewind sends the target's tweens back to their start values and pauses them; Kill ends them where they are.
        internal static int Rewind(Transform target) => Each(target, t => { if (t.started) t.apply(0); t.paused = true; });
        internal static int Kill(Transform target) => Each(target, t => t.done = true);
        static int Each(Transform target, Action<Tweener> action)
        {
            var mine = all.Where(t => t.target == target && !t.done).ToList();
            mine.ForEach(action);
            return mine.Count;
        }

        class Ticker : MonoBehaviour
        {
            void Update()
            {
                foreach (var t in all.ToArray()) t.Tick();
                all.RemoveAll(t => t.done);
            }
        }

        void Tick()
        {
            if (!target) done = true;
            if (done || paused || (elapsed += Time.deltaTime) < delay) return;
            if (!started) { started = true; start(); }
            double t = elapsed - delay;
            int n = (int)((t + 1e-6) / duration);
            if (loops >= 0 && n >= loops) { n = loops; done = true; }
            float p = done ? 1 : (float)((t - n * duration) / duration);
            bool back = loopType == LoopType.Yoyo && (done ? n - 1 : n) % 2 == 1;
            apply(Eased(back ? 1 - p : p));
            for (; steps < n; steps++) onStep?.Invoke();
        }

        float Eased(float p)
        {
            switch (ease)
            {
                case Ease.Linear: return p;
                case Ease.OutBack: p -= 1; return p * p * (2.70158f * p + 1.70158f) + 1;
                case Ease.OutBounce: return Bounce(p);
                case Ease.InBounce: return 1 - Bounce(1 - p);
                default: return p * (2 - p);
            }
        }

        static float Bounce(float p) =>
            p < 1 / 2.75f ? 7.5625f * p * p
            : p < 2 / 2.75f ? 7.5625f * (p -= 1.5f / 2.75f) * p + 0.75f
            : p < 2.5f / 2.75f ? 7.5625f * (p -= 2.25f / 2.75f) * p + 0.9375f
            : 7.5625f * (p -= 2.625f / 2.75f) * p + 0.984375f;
    }

    public static class ShortcutExtensions
    {
        static Tweener To(Transform t, float duration, Func<Vector3> get, Action<Vector3> set, Vector3 end)
        {
            var from = default(Vector3);
            return new Tweener(t, duration, () => from = get(), e => set(from + (end - from) * e));
        }

        public static Tweener DOMove(this Transform t, Vector3 endValue, float duration) =>
            To(t, duration, () => t.position, v => t.position = v, endValue);

        public static Tweener DOScale(this Transform t, Vector3 endValue, float duration) =>
            To(t, duration, () => t.localScale, v => t.localScale = v, endValue);

        public static Tweener DOScale(this Transform t, float endValue, float duration) =>
            t.DOScale(new Vector3(endValue, endValue, endValue), duration);

        // Moves to endValue while making numJumps arcs of jumpPower height.
        public static Tweener DOJump(this Transform t, Vector3 endValue, float jumpPower, int numJumps, float duration, bool snapping = false)
        {
            // The snapping argument is ignored in this stub, unlike DOTween, which rounds the
            // tweened values to whole numbers when it is true.
            var from = default(Vector3);
            return new Tweener(t, duration, () => from = t.position, e =>
            {
                float p = e * numJumps % 1;
                t.position = from + (endValue - from) * e + new Vector3(0, jumpPower * 4 * p * (1 - p));
            });
        }

        // Fast takes the shortest way to the angle endValue.z; WorldAxisAdd turns by it.
        public static Tweener DORotate(this Transform t, Vector3 endValue, float duration, RotateMode mode = RotateMode.Fast)
        {
            // Only the z angle is tweened here, and x and y are set to 0 on every step, unlike
            // DOTween, which rotates all three axes towards endValue.
            float from = 0, by = endValue.z;
            return new Tweener(t, duration, () =>
            {
                from = t.eulerAngles.z;
                if (mode == RotateMode.Fast) by = ((endValue.z - from) % 360 + 540) % 360 - 180;
            }, e => t.eulerAngles = new Vector3(0, 0, from + by * e));
        }

        public static int DOPause(this Transform t) => Tweener.Pause(t);
        public static int DORewind(this Transform t) => Tweener.Rewind(t);
        public static int DOKill(this Transform t) => Tweener.Kill(t);
    }
}
