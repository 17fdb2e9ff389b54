// Stand-in for DOTween's tween types (Tween, Tweener, Sequence, enums): plain tweens of Transform.localPosition.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace DG.Tweening
{
    public delegate void TweenCallback();

    public enum Ease { Linear, OutQuad, InExpo }

    public enum PathType { Linear }

    public enum PathMode { Full3D }

    public abstract class Tween
    {
        internal Transform m_Target;
        internal bool m_Active = true;
        internal bool m_Paused;
        internal float m_Delay;
        internal float m_Elapsed;
        internal Func<float, float> m_Ease = t => t * (2f - t);
        internal TweenCallback m_OnComplete;

        // Advances by dt; true when the tween has reached its end.
        internal abstract bool Step(float dt);
    }

    public class Tweener : Tween
    {
        readonly Vector3[] m_Waypoints;
        readonly float m_Duration;
        readonly bool m_Snapping;
        Vector3[] m_Points;
        float[] m_Dist;

        internal Tweener(Transform target, Vector3[] waypoints, float duration, bool snapping)
        {
            m_Target = target;
            m_Waypoints = waypoints;
            m_Duration = duration;
            m_Snapping = snapping;
        }

        internal override bool Step(float dt)
        {
            m_Elapsed += dt;
            if (m_Elapsed < m_Delay)
            {
                return false;
            }
            if (m_Points == null)
            {
                // Starts from where the target is once the delay is over, then runs through the waypoints.
                m_Points = new Vector3[m_Waypoints.Length + 1];
                m_Points[0] = m_Target.localPosition;
                Array.Copy(m_Waypoints, 0, m_Points, 1, m_Waypoints.Length);
                m_Dist = new float[m_Points.Length];
                for (int i = 1; i < m_Points.Length; i++)
                {
                    m_Dist[i] = m_Dist[i - 1] + Vector3.Distance(m_Points[i - 1], m_Points[i]);
                }
            }
            float t = m_Duration > 0 ? Math.Min(1f, (m_Elapsed - m_Delay) / m_Duration) : 1f;
            Vector3 p = PointAt(m_Ease(t));
            m_Target.localPosition = m_Snapping ? new Vector3((float)Math.Round(p.x), (float)Math.Round(p.y), (float)Math.Round(p.z)) : p;
            return t >= 1f;
        }

        // The point at fraction e of the path's length; beyond either end it goes on along the end segment.
        Vector3 PointAt(float e)
        {
            float d = e * m_Dist[m_Dist.Length - 1];
            int i = 1;
            while (i < m_Points.Length - 1 && d > m_Dist[i])
            {
                i++;
            }
            float seg = m_Dist[i] - m_Dist[i - 1];
            float f = seg > 0 ? (d - m_Dist[i - 1]) / seg : 1f;
            Vector3 a = m_Points[i - 1];
            Vector3 b = m_Points[i];
            return new Vector3(a.x + (b.x - a.x) * f, a.y + (b.y - a.y) * f, a.z + (b.z - a.z) * f);
        }
    }

    public sealed class Sequence : Tween
    {
        internal readonly List<Tween> m_Children = new List<Tween>();
        internal bool m_Started;

        // Plays its tweens one after another; an empty sequence is complete at its first update.
        internal override bool Step(float dt)
        {
            m_Started = true;
            while (m_Children.Count > 0)
            {
                Tween child = m_Children[0];
                if (!child.Step(dt))
                {
                    return false;
                }
                m_Children.RemoveAt(0);
                DOTween.Complete(child);
                dt = 0f;
            }
            return true;
        }
    }
}
