// Stand-in for Unity's UnityEngine.UI widgets (not the engine): they keep their values; nothing is laid out or drawn; clicks come only from the Host.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace UnityEngine
{
    public sealed class Canvas : Behaviour { }

    public sealed class CanvasGroup : Behaviour
    {
        public float alpha { get; set; } = 1f;
        public bool interactable { get; set; } = true;
    }
}

namespace UnityEngine.UI
{
    [RequireComponent(typeof(RectTransform))]
    public abstract class Graphic : UIBehaviour
    {
        [SerializeField] Material m_Material;
        public virtual Color color { get; set; } = Color.white;
        public virtual bool raycastTarget { get; set; } = true;
        /// <summary>
        /// Each graphic without a material gets its own new Material on first read, while Unity
        /// gives every such graphic one shared default material, so a SetInt here affects only this
        /// graphic.
        /// </summary>
        public virtual Material material { get => m_Material ??= new Material("Default UI Material"); set => m_Material = value; }
        public RectTransform rectTransform => transform as RectTransform;
    }

    public abstract class MaskableGraphic : Graphic { }

    public class Image : MaskableGraphic
    {
        float m_FillAmount = 1f;
        public Sprite sprite { get; set; }
        public float fillAmount { get => m_FillAmount; set => m_FillAmount = Mathf.Clamp01(value); }
    }

    public class Text : MaskableGraphic
    {
        public virtual string text { get; set; } = "";
        public Font font { get; set; }
        public int fontSize { get; set; } = 14;
    }

    public struct SpriteState
    {
        public Sprite pressedSprite { get; set; }
    }

    public class Selectable : UIBehaviour
    {
        [SerializeField] Graphic m_TargetGraphic;
        public bool interactable { get; set; } = true;
        public SpriteState spriteState { get; set; }
        public Graphic targetGraphic { get => m_TargetGraphic ?? GetComponent<Graphic>(); set => m_TargetGraphic = value; }
        public Image image { get => targetGraphic as Image; set => m_TargetGraphic = value; }

        public virtual bool IsInteractable()
        {
            if (!interactable) return false;
            for (var t = transform; t != null; t = t.m_Parent)
                foreach (var g in t.gameObject.GetComponents<CanvasGroup>())
                    if (g.enabled && !g.interactable) return false;
            return true;
        }
    }

    public class Button : Selectable, IPointerClickHandler
    {
        [Serializable] public class ButtonClickedEvent : UnityEvent { }
        [SerializeField] ButtonClickedEvent m_OnClick = new ButtonClickedEvent();
        public ButtonClickedEvent onClick { get => m_OnClick; set => m_OnClick = value; }
        /// <summary>
        /// Any pointer button clicks here, while Unity's Button and Toggle react only to the left
        /// button.
        /// </summary>
        public virtual void OnPointerClick(PointerEventData eventData) { if (IsActive() && IsInteractable()) m_OnClick.Invoke(); }
    }

    public class Toggle : Selectable, IPointerClickHandler
    {
        [Serializable] public class ToggleEvent : UnityEvent<bool> { }
        [SerializeField] bool m_IsOn;
        [SerializeField] ToggleGroup m_Group;
        public ToggleEvent onValueChanged = new ToggleEvent();

        public ToggleGroup group
        {
            get => m_Group;
            set
            {
                m_Group?.toggles.Remove(this);
                m_Group = value;
                if (value == null) return;
                value.toggles.Add(this);
                if (m_IsOn && IsActive()) value.NotifyToggleOn(this);
            }
        }

        public bool isOn
        {
            get => m_IsOn;
            set
            {
                if (m_IsOn == value) return;
                m_IsOn = value;
                if (m_Group != null && IsActive() && (value || (!m_Group.AnyTogglesOn() && !m_Group.allowSwitchOff)))
                {
                    m_IsOn = true;
                    m_Group.NotifyToggleOn(this);
                }
                onValueChanged.Invoke(m_IsOn);
            }
        }

        internal override void EngineEnable() { if (m_Group != null && !m_Group.toggles.Contains(this)) m_Group.toggles.Add(this); }
        public virtual void OnPointerClick(PointerEventData eventData) { if (IsActive() && IsInteractable()) isOn = !isOn; }
    }

    public class ToggleGroup : UIBehaviour
    {
        [NonSerialized] internal readonly List<Toggle> toggles = new List<Toggle>();
        public bool allowSwitchOff { get; set; }
        /// <summary>
        /// The toggle is not checked for membership of the group here, while Unity's ToggleGroup
        /// throws an ArgumentException for a toggle that is not in it.
        /// </summary>
        internal void NotifyToggleOn(Toggle toggle) { foreach (var t in toggles.ToList()) if (t != toggle) t.isOn = false; }
        public bool AnyTogglesOn() => toggles.Any(t => t.isOn);
    }

    public class InputField : Selectable
    {
        [Serializable] public class SubmitEvent : UnityEvent<string> { }
        [Serializable] public class OnChangeEvent : UnityEvent<string> { }
        string m_Text = "";
        public SubmitEvent onEndEdit = new SubmitEvent();
        public OnChangeEvent onValueChanged = new OnChangeEvent();
        public string text { get => m_Text; set { if (m_Text == (value ?? "")) return; m_Text = value ?? ""; onValueChanged.Invoke(m_Text); } }
    }

    public class ScrollRect : UIBehaviour, IBeginDragHandler, IDragHandler, IEndDragHandler, IScrollHandler
    {
        [Serializable] public class ScrollRectEvent : UnityEvent<Vector2> { }
        float m_Horizontal, m_Vertical = 1f;
        public RectTransform content { get; set; }
        public bool horizontal { get; set; } = true;
        public bool vertical { get; set; } = true;
        public Vector2 velocity { get; set; }
        public ScrollRectEvent onValueChanged { get; set; } = new ScrollRectEvent();
        public Vector2 normalizedPosition => new Vector2(m_Horizontal, m_Vertical);
        /// <summary>
        /// Setting either position only stores the number; unlike Unity, the content is never
        /// moved.
        /// </summary>
        public float horizontalNormalizedPosition { get => m_Horizontal; set => m_Horizontal = value; }
        public float verticalNormalizedPosition { get => m_Vertical; set => m_Vertical = value; }
        [NonSerialized] Vector2 m_Raised;

        // As Unity's LateUpdate: onValueChanged once a frame, after Update, when the position moved.
        internal override void EngineEnable() => m_Raised = normalizedPosition;
        internal void Late()
        {
            if (normalizedPosition.x == m_Raised.x && normalizedPosition.y == m_Raised.y) return;
            m_Raised = normalizedPosition;
            onValueChanged.Invoke(m_Raised);
        }
        public void StopMovement() => velocity = Vector2.zero;

        float Width(bool x) => content == null ? 0f : x ? content.sizeDelta.x : content.sizeDelta.y;
        public virtual void OnBeginDrag(PointerEventData eventData) => velocity = Vector2.zero;
        public virtual void OnDrag(PointerEventData eventData) => Move(eventData.delta);
        /// <summary>
        /// Releasing stops all motion, so there is no inertia, and OnScroll does nothing, whereas
        /// Unity keeps the content gliding after a drag and moves it on scroll.
        /// </summary>
        public virtual void OnEndDrag(PointerEventData eventData) => velocity = Vector2.zero;
        public virtual void OnScroll(PointerEventData data) { }
        void Move(Vector2 d)
        {
            velocity = d / Time.unscaledDeltaTime;
            // A drag of d pixels shifts the position by d divided by the content's full size,
            // clamped to 0..1, so with content 1000 wide, a drag of 100 to the right takes 0.5 to
            // 0.4; Unity divides by content minus viewport and, when elastic, lets the content
            // pass the ends.
            if (horizontal && Width(true) > 0) horizontalNormalizedPosition = Mathf.Clamp01(m_Horizontal - d.x / Width(true));
            if (vertical && Width(false) > 0) verticalNormalizedPosition = Mathf.Clamp01(m_Vertical - d.y / Width(false));
        }
    }

    public class RectOffset
    {
        public int left { get; set; }
        public int right { get; set; }
    }

    public abstract class LayoutGroup : UIBehaviour
    {
        public RectOffset padding { get; set; } = new RectOffset();
    }

    public abstract class HorizontalOrVerticalLayoutGroup : LayoutGroup { }

    public class HorizontalLayoutGroup : HorizontalOrVerticalLayoutGroup { }

    public class GridLayoutGroup : LayoutGroup
    {
        public Vector2 cellSize { get; set; } = new Vector2(100, 100);
    }
}
