// Replacement for DOTween (DG.Tweening), the tween package: linear tweens of Vector3 values and
// sequences of them, advanced each frame in scaled time by a runner object of its own.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace DG.Tweening
{
    public enum LoopType
    {
        Restart,
        Yoyo
    }

    public enum LogBehaviour
    {
        ErrorsOnly
    }

    public static class DOTween
    {
        internal static readonly List<Tween> Playing = new List<Tween>();
        static Runner runner;

        /// <summary>
        /// Ignores every argument and does nothing; DOTween's Init applies these settings and sets
        /// up its engine.
        /// </summary>
        public static void Init(bool? recycleAllByDefault = null, bool? useSafeMode = null, LogBehaviour? logBehaviour = null)
        {
        }

        public static Tweener To(Func<Vector3> getter, Action<Vector3> setter, Vector3 endValue, float duration)
        {
            return new Tweener(getter, setter, endValue, duration, Vector3.one);
        }

        public static Sequence Sequence()
        {
            return new Sequence();
        }

        internal static void Play(Tween tween)
        {
            // A scene load destroys the runner, and the tweens of that scene go with it.
            if (runner == null)
            {
                Playing.Clear();
                // DOTween marks its own runner DontDestroyOnLoad so tweens outlive scene loads;
                // this one is a plain scene object.
                runner = new GameObject("[DOTween]").AddComponent<Runner>();
            }
            Playing.Add(tween);
        }

        class Runner : MonoBehaviour
        {
            void Update()
            {
                foreach (var tween in Playing.ToArray())
                {
                    if (!tween.Advance(Time.deltaTime))
                    {
                        Playing.Remove(tween);
                    }
                }
            }
        }
    }

    public abstract class Tween
    {
        internal float duration;
        internal int loops = 1;
        internal LoopType loopType;
        internal bool relative;
        float elapsed;

        protected Tween()
        {
            DOTween.Play(this);
        }

        public float Duration()
        {
            // A negative loop count, endless in DOTween, counts as one loop here, where DOTween's
            // Duration gives infinity for -1 loops.
            return duration * Math.Max(loops, 1);
        }

        /// <summary>
        /// Moves the tween on by dt seconds; false once it has completed.
        /// </summary>
        internal bool Advance(float dt)
        {
            elapsed += dt;
            bool endless = loops < 0;
            float time = endless ? elapsed : Math.Min(elapsed, Duration());
            Goto(time);
            return endless || elapsed < Duration();
        }

        /// <summary>
        /// Applies the tween at the given time from its start, loops included.
        /// </summary>
        internal void Goto(float time)
        {
            int loop = duration > 0f ? (int)(time / duration) : 0;
            float t = duration > 0f ? time / duration - loop : 1f;
            if (loops >= 0 && loop >= loops)
            {
                loop = loops - 1;
                t = 1f;
            }
            Apply(loopType == LoopType.Yoyo && loop % 2 == 1 ? 1f - t : t);
        }

        internal abstract void Apply(float t);
    }

    public class Tweener : Tween
    {
        readonly Func<Vector3> getter;
        readonly Action<Vector3> setter;
        readonly Vector3 endValue;
        // Which components the tween drives: 1 for each driven axis.
        readonly Vector3 axes;
        bool started;
        Vector3 from;
        Vector3 to;

        internal Tweener(Func<Vector3> getter, Action<Vector3> setter, Vector3 endValue, float duration, Vector3 axes)
        {
            this.getter = getter;
            this.setter = setter;
            this.endValue = endValue;
            this.duration = duration;
            this.axes = axes;
        }

        internal override void Apply(float t)
        {
            if (!started)
            {
                started = true;
                from = getter();
                to = relative ? from + endValue : endValue;
            }
            var value = getter();
            // The curve is always linear; DOTween eases with OutQuad unless told otherwise, so
            // values between the two ends differ.
            var lerp = Vector3.Lerp(from, to, t);
            value.x = axes.x > 0f ? lerp.x : value.x;
            value.y = axes.y > 0f ? lerp.y : value.y;
            value.z = axes.z > 0f ? lerp.z : value.z;
            setter(value);
        }
    }

    public class Sequence : Tween
    {
        readonly List<KeyValuePair<float, Tween>> parts = new List<KeyValuePair<float, Tween>>();
        float lastStart;

        public Sequence Append(Tween tween)
        {
            lastStart = duration;
            return Insert(duration, tween);
        }

        public Sequence Join(Tween tween)
        {
            return Insert(lastStart, tween);
        }

        public Sequence Insert(float atPosition, Tween tween)
        {
            // A tween in a sequence plays only as part of it.
            DOTween.Playing.Remove(tween);
            parts.Add(new KeyValuePair<float, Tween>(atPosition, tween));
            duration = Math.Max(duration, atPosition + tween.Duration());
            return this;
        }

        internal override void Apply(float t)
        {
            float time = t * duration;
            foreach (var part in parts)
            {
                part.Value.Goto(Math.Clamp(time - part.Key, 0f, part.Value.Duration()));
            }
        }
    }

    public static class TweenSettingsExtensions
    {
        public static T SetRelative<T>(this T tween) where T : Tween
        {
            tween.relative = true;
            return tween;
        }

        public static T SetLoops<T>(this T tween, int loops, LoopType loopType) where T : Tween
        {
            tween.loops = loops;
            tween.loopType = loopType;
            return tween;
        }
    }

    public static class ShortcutExtensions
    {
        public static Tweener DOMove(this Transform target, Vector3 endValue, float duration)
        {
            return Position(target, endValue, duration, Vector3.one);
        }

        public static Tweener DOMoveX(this Transform target, float endValue, float duration)
        {
            return Position(target, new Vector3(endValue, 0f, 0f), duration, Vector3.right);
        }

        public static Tweener DOMoveY(this Transform target, float endValue, float duration)
        {
            return Position(target, new Vector3(0f, endValue, 0f), duration, Vector3.up);
        }

        public static Tweener DORotate(this Transform target, Vector3 endValue, float duration)
        {
            // Euler angles are lerped axis by axis, unlike DOTween's default RotateMode.Fast,
            // which takes the shortest way; from 10 to 350 degrees this turns 340 degrees instead
            // of 20.
            return new Tweener(() => target.eulerAngles, v => target.eulerAngles = v, endValue, duration, Vector3.one);
        }

        public static Tweener DOScaleY(this Transform target, float endValue, float duration)
        {
            return new Tweener(() => target.localScale, v => target.localScale = v, new Vector3(0f, endValue, 0f), duration, Vector3.up);
        }

        static Tweener Position(Transform target, Vector3 endValue, float duration, Vector3 axes)
        {
            return new Tweener(() => target.position, v => target.position = v, endValue, duration, axes);
        }
    }
}
