// Stand-in for Unity's Transform and RectTransform (not the engine): parent and children, local and world positions (no rotation), scale, siblings, anchors.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Transform : Component, IEnumerable
    {
        [NonSerialized] internal Transform m_Parent;
        [NonSerialized] internal List<Transform> children = new List<Transform>();
        [SerializeField] Vector3 m_LocalPosition;
        [SerializeField] Vector3 m_LocalScale = Vector3.one;

        public Vector3 localPosition { get => m_LocalPosition; set => m_LocalPosition = value; }
        public Vector3 localScale { get => m_LocalScale; set => m_LocalScale = value; }
        public Vector3 lossyScale => m_Parent == null ? m_LocalScale : Vector3.Scale(m_Parent.lossyScale, m_LocalScale);
        public Vector3 position
        {
            get => m_Parent == null ? m_LocalPosition : m_Parent.position + Vector3.Scale(m_Parent.lossyScale, m_LocalPosition);
            set => m_LocalPosition = m_Parent == null ? value : Div(value - m_Parent.position, m_Parent.lossyScale);
        }
        static Vector3 Div(Vector3 a, Vector3 s) => new Vector3(s.x == 0 ? a.x : a.x / s.x, s.y == 0 ? a.y : a.y / s.y, s.z == 0 ? a.z : a.z / s.z);

        public Transform parent { get => m_Parent; set => SetParent(value); }
        public Transform root => m_Parent == null ? this : m_Parent.root;
        public Transform GetChild(int index) => children[index];
        public IEnumerator GetEnumerator() => children.ToList().GetEnumerator();
        public void SetAsLastSibling() => SetSiblingIndex(int.MaxValue);
        public void SetSiblingIndex(int index)
        {
            // A root object keeps its place here, whereas Unity reorders root objects within the
            // scene.
            if (m_Parent == null) return;
            var s = Siblings();
            s.Remove(this);
            s.Insert(Math.Max(0, Math.Min(index, s.Count)), this);
        }
        List<Transform> Siblings() => m_Parent?.children ?? new List<Transform>();

        public void SetParent(Transform p) => SetParent(p, true);
        public void SetParent(Transform p, bool worldPositionStays)
        {
            var go = gameObject;
            var tree = Host.Tree(go).ToList();
            var before = tree.Select(g => g.activeInHierarchy).ToList();
            Vector3 pos = position, scale = lossyScale;
            SetParentRaw(p);
            if (worldPositionStays)
            {
                position = pos;
                m_LocalScale = m_Parent == null ? scale : Div(scale, m_Parent.lossyScale);
            }
            if (go.IsAsset) return;
            for (int i = 0; i < tree.Count; i++)
                if (before[i] != tree[i].activeInHierarchy) Host.ActiveChanged(tree[i], !before[i]);
        }

        internal void SetParentRaw(Transform p)
        {
            if (m_Parent != null) m_Parent.children.Remove(this); else Host.roots.Remove(gameObject);
            m_Parent = p;
            if (p != null) p.children.Add(this); else Host.roots.Add(gameObject);
        }

        internal void ReplaceWith(Transform t)
        {
            t.m_Parent = m_Parent;
            t.children = children;
            foreach (var c in children) c.m_Parent = t;
            t.m_LocalPosition = m_LocalPosition; t.m_LocalScale = m_LocalScale;
            if (m_Parent != null) m_Parent.children[m_Parent.children.IndexOf(this)] = t;
        }
    }

    public sealed class RectTransform : Transform
    {
        /// <summary>
        /// This is just localPosition, with anchors and the parent's size ignored, whereas in Unity
        /// it is measured from the anchor reference point.
        /// </summary>
        public Vector2 anchoredPosition { get => localPosition; set => localPosition = new Vector3(value.x, value.y, localPosition.z); }
        public Vector2 sizeDelta { get; set; } = new Vector2(100, 100);
        public Vector2 pivot { get; set; } = new Vector2(0.5f, 0.5f);
        public Vector2 anchorMin { get; set; } = new Vector2(0.5f, 0.5f);
        public Vector2 anchorMax { get; set; } = new Vector2(0.5f, 0.5f);
        /// <summary>
        /// The size is always sizeDelta; when anchorMin and anchorMax differ, Unity also adds the
        /// stretched share of the parent's size.
        /// </summary>
        public Rect rect => new Rect(-pivot.x * sizeDelta.x, -pivot.y * sizeDelta.y, sizeDelta.x, sizeDelta.y);
    }
}
