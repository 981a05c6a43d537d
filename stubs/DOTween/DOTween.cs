// Stand-in for DOTween: transform tweens, paths, loops and sequences, advanced by Engine.Tweens.
using System;
using System.Collections.Generic;
using UnityEngine;
using Object = UnityEngine.Object;

namespace DG.Tweening
{
    public delegate void TweenCallback();
    public enum PathType { Linear, CatmullRom }
    public enum PathMode { Ignore, Full3D, TopDown2D, Sidescroller2D }
    public enum LoopType { Restart, Yoyo, Incremental }
    public enum Ease { OutQuad, Linear, InSine, InOutExpo }

    public abstract class Tween
    {
        public float timeScale = 1f;
        internal TweenCallback onComplete, onStepComplete;
        internal Ease ease;
        internal LoopType loopType;
        internal Object target;
        internal bool relative, paused, started, killed;
        internal int loops = 1, step;
        internal float duration, elapsed;

        public bool IsPlaying()
        {
            return !paused && !killed;
        }

        public void Pause()
        {
            paused = true;
        }

        public void Play()
        {
            paused = false;
        }

        internal void Advance(float dt)
        {
            if (!started)
            {
                started = true;
                Startup();
            }
            elapsed += dt;
            float f = elapsed < duration - 1e-5f ? elapsed / duration : 1f;
            // Incremental here restarts each loop from the same start, like Restart, unlike
            // DOTween, which carries the change forward on every loop.
            Apply(loopType == LoopType.Yoyo && step % 2 == 1 ? 1f - f : f);
            if (f < 1f)
                return;
            elapsed -= duration;
            step++;
            killed = loops >= 0 && step >= loops;
            Call(onStepComplete);
            if (killed)
                Call(onComplete);
        }

        internal static void Call(TweenCallback c)
        {
            try
            {
                if (c != null)
                    c();
            }
            catch (Exception e)
            {
                Console.WriteLine(e);
            }
        }

        internal virtual void Startup()
        {
        }

        internal abstract void Apply(float f);
    }

    public class Tweener : Tween
    {
        internal Func<Vector3> get;
        internal Action<Vector3> set;
        internal Vector3[] ends, pts;
        internal bool yOnly;

        internal override void Startup()
        {
            pts = new Vector3[ends.Length + 1];
            pts[0] = get();
            for (int i = 0; i < ends.Length; i++)
                pts[i + 1] = relative ? pts[0] + ends[i] : ends[i];
        }

        internal override void Apply(float f)
        {
            float len = 0f;
            for (int i = 1; i < pts.Length; i++)
                len += (pts[i] - pts[i - 1]).magnitude;
            float d = Eased(f) * len;
            Vector3 v = pts[pts.Length - 1];
            for (int i = 1; i < pts.Length; i++)
            {
                float s = (pts[i] - pts[i - 1]).magnitude;
                if (d < s)
                {
                    v = pts[i - 1] + (pts[i] - pts[i - 1]) * (d / s);
                    break;
                }
                d -= s;
            }
            if (yOnly)
            {
                Vector3 c = get();
                c.y = v.y;
                v = c;
            }
            set(v);
        }

        float Eased(float t)
        {
            switch (ease)
            {
                case Ease.Linear: return t;
                case Ease.InSine: return 1f - (float)Math.Cos(t * Math.PI / 2);
                case Ease.InOutExpo:
                    if (t <= 0f || t >= 1f) return t;
                    return t < 0.5f ? 0.5f * (float)Math.Pow(2, 20 * t - 10) : 1f - 0.5f * (float)Math.Pow(2, 10 - 20 * t);
                default: return t * (2f - t);
            }
        }
    }

    public class Sequence : Tween
    {
        List<float> times = new List<float>();
        List<TweenCallback> calls = new List<TweenCallback>();
        int fired;

        public Sequence AppendInterval(float interval)
        {
            duration += interval;
            return this;
        }

        public Sequence AppendCallback(TweenCallback callback)
        {
            times.Add(duration);
            calls.Add(callback);
            return this;
        }

        internal override void Apply(float f)
        {
            while (fired < calls.Count && times[fired] <= f * duration + 1e-5f)
                Call(calls[fired++]);
        }
    }

    public static class DOTween
    {
        static readonly List<Tween> tweens = new List<Tween>();

        static DOTween()
        {
            // Tweens advance only when Engine.Tweens fires, not through DOTween's own update loop.
            Engine.Tweens += Tick;
        }

        public static Sequence Sequence()
        {
            return Add(new Sequence());
        }

        internal static T Add<T>(T t) where T : Tween
        {
            tweens.Add(t);
            return t;
        }

        internal static void Kill(Object target)
        {
            foreach (Tween t in tweens)
                if (ReferenceEquals(t.target, target))
                    t.killed = true;
        }

        static void Tick()
        {
            foreach (Tween t in tweens.ToArray())
            {
                if ((object)t.target != null && t.target == null)
                    t.killed = true;
                if (t.killed || t.paused)
                    continue;
                try
                {
                    t.Advance(Time.deltaTime * t.timeScale);
                }
                catch (Exception e)
                {
                    Console.WriteLine(e);
                    t.killed = true;
                }
            }
            tweens.RemoveAll(t => t.killed);
        }
    }

    public static class TweenSettingsExtensions
    {
        public static T OnComplete<T>(this T t, TweenCallback c) where T : Tween { t.onComplete = c; return t; }
        public static T OnStepComplete<T>(this T t, TweenCallback c) where T : Tween { t.onStepComplete = c; return t; }
        public static T SetEase<T>(this T t, Ease e) where T : Tween { t.ease = e; return t; }
        public static T SetRelative<T>(this T t) where T : Tween { t.relative = true; return t; }
        public static T SetLoops<T>(this T t, int loops, LoopType type) where T : Tween { t.loops = loops; t.loopType = type; return t; }
    }

    public static class ShortcutExtensions
    {
        public static Tweener DOMove(this Transform t, Vector3 to, float d) { return To(t, () => t.position, v => t.position = v, d, to); }
        public static Tweener DOScale(this Transform t, Vector3 to, float d) { return To(t, () => t.localScale, v => t.localScale = v, d, to); }
        public static Tweener DOScale(this Transform t, float to, float d) { return DOScale(t, new Vector3(to, to, to), d); }
        public static Tweener DORotate(this Transform t, Vector3 to, float d) { return To(t, () => t.eulerAngles, v => t.eulerAngles = v, d, to); }
        public static void DOKill(this Component c) { DOTween.Kill(c); }

        public static Tweener DOMoveY(this Transform t, float y, float d)
        {
            Tweener w = DOMove(t, new Vector3(0f, y, 0f), d);
            w.yOnly = true;
            return w;
        }

        public static Tweener DOPath(this Transform t, Vector3[] path, float duration, PathType pathType = PathType.Linear,
            PathMode pathMode = PathMode.Full3D, int resolution = 10, Color? gizmoColor = null)
        {
            // pathType, pathMode, resolution and gizmoColor are ignored here, so a CatmullRom path
            // is followed as straight segments, unlike DOTween, which curves it.
            return To(t, () => t.position, v => t.position = v, duration, path);
        }

        static Tweener To(Transform t, Func<Vector3> get, Action<Vector3> set, float d, params Vector3[] ends)
        {
            return DOTween.Add(new Tweener { target = t, get = get, set = set, duration = d, ends = ends });
        }
    }
}
