/*
 * A character icon in the team slots that reports its pointer events to subscribed handlers as
 * GameObjects. Pressing it saves its colour and scale, turns off its own raycast target so targets
 * under the pointer can receive the drop, and shows the drag look. Releasing it or ending a drag
 * restores the saved look and turns raycasts back on.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class TeamDragItem : MonoBehaviour, IPointerEnterHandler, IPointerDownHandler, IPointerUpHandler, IDragHandler, IEndDragHandler, IDropHandler {

    public delegate void Handler (GameObject gObject);

    // Inspector Assigned
    public Image m_CharacterItemImage;
    public Text m_CharacterItemText;
    public GameObject m_CharacterCircle;
    public Color m_DragColor;
    public Vector3 m_MaxDragScale;

    // Drag Feature
    private Color m_Color;
    private Vector3 m_Scale;
    /// <summary>
    /// This raycast flag is also switched by TeamController while the info window is open.
    /// </summary>
    public Image m_SelfImage;

    public Handler OnPointerEnterHandler;
    public Handler OnPointerDownHandler;
    public Handler OnPointerUpHandler;
    public Handler OnDragHandler;
    public Handler OnEndDragHandler;
    public Handler OnDropHandler;
    public int m_ID { get; private set; }

    public void InitParameter () {}

    public void SetId (int id) {
        m_ID = id;
    }

    //------------Interface Function

    public void OnPointerEnter (PointerEventData eventData) {
        if (OnPointerEnterHandler != null) {
            OnPointerEnterHandler (gameObject);
        }
    }

    public void OnPointerDown (PointerEventData eventData) {
        // Saved on every press; ScaleNFadeInItemUI restores these values, so it relies on a press
        // coming first.
        m_Color = m_CharacterItemImage.color;
        m_Scale = transform.localScale;
        m_SelfImage.raycastTarget = false;
        if (OnPointerDownHandler != null) {
            OnPointerDownHandler (gameObject);
        }
        ScaleNFadeOutItemUI ();
    }

    public void OnPointerUp (PointerEventData eventData) {
        ScaleNFadeInItemUI ();
        if (OnPointerUpHandler != null) {
            // Passes the event system's dragged object, not necessarily this icon.
            OnPointerUpHandler (eventData.pointerDrag);
        }
        m_SelfImage.raycastTarget = true;
    }

    public void OnDrag (PointerEventData eventData) {
        if (OnDragHandler != null) {
            OnDragHandler (gameObject);
        }
    }

    public void OnEndDrag (PointerEventData eventData) {
        ScaleNFadeInItemUI ();
        if (OnEndDragHandler != null) {
            OnEndDragHandler (gameObject);
        }
        m_SelfImage.raycastTarget = true;
    }

    void ScaleNFadeOutItemUI () {
        m_CharacterItemImage.color = m_DragColor;
        transform.localScale = m_MaxDragScale;
    }

    void ScaleNFadeInItemUI () {
        m_CharacterItemImage.color = m_Color;
        transform.localScale = m_Scale;
    }

    public void OnDrop (PointerEventData eventData) {
        if (OnDropHandler != null) {
            // Reports the object being dragged onto this icon, not the icon itself.
            OnDropHandler (eventData.pointerDrag);
        }
    }
}
