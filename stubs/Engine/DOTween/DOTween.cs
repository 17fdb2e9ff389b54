// Stand-in for DOTween's entry points and extension methods: running tweens are advanced by Time.deltaTime on each Host.OnFrame.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace DG.Tweening
{
    public static class DOTween
    {
        static readonly List<Tween> s_Tweens = new List<Tween>();

        static DOTween()
        {
            Host.OnFrame += Update;
            Host.OnReset += () => s_Tweens.Clear();
        }

        public static Sequence Sequence()
        {
            return Add(new Sequence());
        }

        internal static T Add<T>(T t) where T : Tween
        {
            s_Tweens.Add(t);
            return t;
        }

        internal static void Remove(Tween t)
        {
            t.m_Active = false;
            s_Tweens.Remove(t);
        }

        internal static List<Tween> ByTarget(Component target)
        {
            return s_Tweens.FindAll(t => t.m_Target == (object)target);
        }

        internal static void Complete(Tween t)
        {
            t.m_Active = false;
            if (t.m_OnComplete == null)
            {
                return;
            }
            try
            {
                t.m_OnComplete();
            }
            catch (Exception e)
            {
                Debug.LogException(e);
            }
        }

        static void Update()
        {
            float dt = Time.deltaTime;
            foreach (Tween t in s_Tweens.ToArray())
            {
                if (!t.m_Active || t.m_Paused)
                {
                    continue;
                }
                if (!ReferenceEquals(t.m_Target, null) && t.m_Target == null)
                {
                    Remove(t);
                }
                else if (t.Step(dt))
                {
                    Remove(t);
                    Complete(t);
                }
            }
        }
    }

    public static class ShortcutExtensions
    {
        public static Tweener DOLocalMove(this Transform target, Vector3 endValue, float duration, bool snapping = false)
        {
            return DOTween.Add(new Tweener(target, new[] { endValue }, duration, snapping));
        }

        public static Tweener DOLocalPath(this Transform target, Vector3[] path, float duration, PathType pathType = PathType.Linear, PathMode pathMode = PathMode.Full3D, int resolution = 10)
        {
            // pathType, pathMode and resolution are ignored here, while DOTween uses them to shape
            // and sample the path.
            return DOTween.Add(new Tweener(target, (Vector3[])path.Clone(), duration, false));
        }

        /// <summary>
        /// There is no complete argument here; DOTween's DOKill can also complete the killed tweens
        /// before removing them.
        /// </summary>
        public static int DOKill(this Component target)
        {
            List<Tween> tweens = DOTween.ByTarget(target);
            tweens.ForEach(DOTween.Remove);
            return tweens.Count;
        }

        public static int DOTogglePause(this Component target)
        {
            List<Tween> tweens = DOTween.ByTarget(target);
            tweens.ForEach(t => t.m_Paused = !t.m_Paused);
            return tweens.Count;
        }
    }

    public static class TweenSettingsExtensions
    {
        public static T SetEase<T>(this T t, Ease ease) where T : Tween
        {
            switch (ease)
            {
                case Ease.Linear:
                    t.m_Ease = x => x;
                    break;
                case Ease.InExpo:
                    t.m_Ease = x => x <= 0f ? 0f : (float)Math.Pow(2, 10 * (x - 1));
                    break;
                // Every ease other than Linear and InExpo gets this one curve here, while DOTween
                // gives each Ease value its own curve.
                default:
                    t.m_Ease = x => x * (2f - x);
                    break;
            }
            return t;
        }

        public static T SetEase<T>(this T t, AnimationCurve animCurve) where T : Tween
        {
            t.m_Ease = animCurve.Evaluate;
            return t;
        }

        public static T SetDelay<T>(this T t, float delay) where T : Tween
        {
            t.m_Delay = delay;
            return t;
        }

        public static T OnComplete<T>(this T t, TweenCallback action) where T : Tween
        {
            t.m_OnComplete = action;
            return t;
        }

        // A sequence takes tweens only before its first update; otherwise the tween keeps playing on its own.
        public static Sequence Append(this Sequence s, Tween t)
        {
            if (!s.m_Active || s.m_Started)
            {
                Debug.LogWarning("DOTween stand-in: Append to a sequence that has started or was killed is ignored");
                return s;
            }
            DOTween.Remove(t);
            t.m_Active = true;
            s.m_Children.Add(t);
            return s;
        }
    }

    public static class TweenExtensions
    {
        public static void Kill(this Tween t)
        {
            if (t.m_Active)
            {
                DOTween.Remove(t);
            }
        }
    }
}
