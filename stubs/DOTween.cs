// A small working replacement for DOTween (an outside library built on Unity that cannot be had here), holding only the members the game calls.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace DG.Tweening
{
    public delegate void TweenCallback();
    public delegate T DOGetter<out T>();
    public delegate void DOSetter<in T>(T pNewValue);

    public enum Ease
    {
        Linear,
        InSine,
        OutQuad,
    }

    /// <summary>A running animation; time reaches it only through DOTween.ManualUpdate.</summary>
    public abstract class Tween
    {
        internal Component target;
        internal float duration;
        internal float delay;
        internal Ease ease = Ease.OutQuad;
        internal TweenCallback on_start;
        internal TweenCallback on_update;
        internal TweenCallback on_complete;
        internal bool alive = true;
        float elapsed;
        bool started;
        readonly bool use_ease;
        readonly Action read_start;
        readonly Action<float> set_value;

        /// <summary>read_start takes the start value; set_value(p) must give exactly the end value at p == 1.</summary>
        internal Tween(Component target, float duration, bool use_ease, Action read_start, Action<float> set_value)
        {
            this.target = target;
            this.duration = duration;
            this.use_ease = use_ease;
            this.read_start = read_start;
            this.set_value = set_value;
            DOTween.active_tweens.Add(this);
        }

        public void Kill(bool complete = false)
        {
            if (!alive)
            {
                return;
            }
            drop();
            if (complete)
            {
                if (!started)
                {
                    started = true;
                    read_start();
                }
                set_value(1);
                on_complete?.Invoke();
            }
        }

        internal void step(float delta_time)
        {
            elapsed += delta_time;
            if (elapsed < delay)
            {
                return;
            }
            if (!started)
            {
                started = true;
                read_start();
                on_start?.Invoke();
                if (!alive)
                {
                    return;
                }
            }
            float progress = duration <= 0 ? 1 : Math.Min(1, (elapsed - delay) / duration);
            set_value(progress >= 1 || !use_ease ? progress : evaluate(ease, progress));
            on_update?.Invoke();
            if (progress >= 1 && alive)
            {
                drop();
                on_complete?.Invoke();
            }
        }

        void drop()
        {
            alive = false;
            DOTween.active_tweens.Remove(this);
        }

        static float evaluate(Ease ease, float t)
        {
            switch (ease)
            {
                case Ease.InSine: return 1 - (float)Math.Cos(t * Math.PI / 2);
                case Ease.OutQuad: return t * (2 - t);
                default: return t;
            }
        }
    }

    public class Tweener : Tween
    {
        internal Tweener(Component target, float duration, bool use_ease, Action read_start, Action<float> set_value)
            : base(target, duration, use_ease, read_start, set_value)
        {
        }
    }

    public static class DOTween
    {
        internal static readonly List<Tween> active_tweens = new List<Tween>();

        public static Tweener To(DOGetter<int> getter, DOSetter<int> setter, int endValue, float duration)
        {
            int start_value = 0;
            return new Tweener(null, duration, true,
                () => start_value = getter(),
                (p) => setter((int)Math.Round(start_value * (1.0 - p) + endValue * (double)p)));
        }

        /// <summary>Advances every active tween; tweens made during the update start on the next one.</summary>
        public static void ManualUpdate(float deltaTime, float unscaledDeltaTime)
        {
            // This advances every active tween and ignores unscaledDeltaTime. DOTween's own
            // ManualUpdate moves only tweens set to the manual update type, and uses the unscaled
            // time for tweens that are independent of time scale.
            foreach (Tween tween in active_tweens.ToArray())
            {
                if (tween.alive)
                {
                    tween.step(deltaTime);
                }
            }
        }
    }

    public static class ShortcutExtensions
    {
        public static int DOKill(this Component target, bool complete = false)
        {
            int killed = 0;
            foreach (Tween tween in DOTween.active_tweens.ToArray())
            {
                if (tween.alive && null != (object)target && ReferenceEquals(tween.target, target))
                {
                    tween.Kill(complete);
                    killed++;
                }
            }
            return killed;
        }
    }

    public static class ShortcutExtensions46
    {
        public static Tweener DOAnchorPosX(this RectTransform target, float endValue, float duration, bool snapping = false)
        {
            return anchorAxis(target, 0, endValue, duration, snapping);
        }

        public static Tweener DOAnchorPosY(this RectTransform target, float endValue, float duration, bool snapping = false)
        {
            return anchorAxis(target, 1, endValue, duration, snapping);
        }

        /// <summary>Tweens one coordinate (0 = x, 1 = y), reading the other one fresh each step.</summary>
        static Tweener anchorAxis(RectTransform target, int axis, float end_value, float duration, bool snapping)
        {
            float start_value = 0;
            return new Tweener(target, duration, true,
                () => start_value = 0 == axis ? target.anchoredPosition.x : target.anchoredPosition.y,
                (p) =>
                {
                    Vector2 position = target.anchoredPosition;
                    float value = snap(lerp(start_value, end_value, p), snapping);
                    target.anchoredPosition = 0 == axis ? new Vector2(value, position.y) : new Vector2(position.x, value);
                });
        }

        static float lerp(float a, float b, float p)
        {
            return a * (1 - p) + b * p;
        }

        static float snap(float value, bool snapping)
        {
            return snapping ? (float)Math.Round(value) : value;
        }

        /// <summary>Shakes around the start: vibrato swings fading to nothing; elasticity scales the swings back past the start.</summary>
        public static Tweener DOPunchAnchorPos(this RectTransform target, Vector2 punch, float duration, int vibrato = 10, float elasticity = 1, bool snapping = false)
        {
            Vector2 start_value = Vector2.zero;
            return new Tweener(target, duration, false,
                () => start_value = target.anchoredPosition,
                (p) =>
                {
                    float wave = (float)Math.Sin(p * Math.Max(vibrato, 1) * 2 * Math.PI);
                    Vector2 position = start_value + punch * ((1 - p) * (wave < 0 ? wave * elasticity : wave));
                    target.anchoredPosition = p >= 1 ? start_value : new Vector2(snap(position.x, snapping), snap(position.y, snapping));
                });
        }
    }

    public static class TweenSettingsExtensions
    {
        public static T SetDelay<T>(this T t, float delay) where T : Tween
        {
            t.delay = delay;
            return t;
        }

        public static T SetEase<T>(this T t, Ease ease) where T : Tween
        {
            t.ease = ease;
            return t;
        }

        public static T OnStart<T>(this T t, TweenCallback action) where T : Tween
        {
            t.on_start = action;
            return t;
        }

        public static T OnUpdate<T>(this T t, TweenCallback action) where T : Tween
        {
            t.on_update = action;
            return t;
        }

        public static T OnComplete<T>(this T t, TweenCallback action) where T : Tween
        {
            t.on_complete = action;
            return t;
        }
    }
}
