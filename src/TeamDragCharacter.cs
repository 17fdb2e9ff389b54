/*
 * A character card in the horizontal team scroller that tells a long press from a swipe. Pointer
 * down records the time. Once m_DurationThreshold seconds have passed, Update decides once per
 * press: if the horizontal mouse axis is still, it marks the card as draggable and raises
 * OnPointerPressHandler; otherwise it leaves the gesture to the scroller. OnDrag then either feeds
 * the begin and drag handlers or forwards the event to the HorizontalScrollController and its
 * ScrollRect, so the list keeps scrolling. All pointer input is ignored while the team
 * controller's character info window is open.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class TeamDragCharacter : MonoBehaviour, IPointerDownHandler, IPointerUpHandler, IBeginDragHandler, IDragHandler, IEndDragHandler, IScrollHandler {

    // Inspector Assigned
    public Image m_CharacterItemImage;
    public GameObject m_CharacterCircle;
    public Text m_CharacterNameText;
    public Text m_CharacterLevelTitle;
    public Text m_CharacterCostTitle;
    public Text m_CharacterLevelText;
    public Text m_CharacterCostText;
    public Color m_DragColor;
    public Vector3 m_MaxDragScale;
    public Vector3 m_MinDragScale;
    public HorizontalScrollController m_ScrollController;

    public delegate void Handler (TeamDragCharacter teamDragCharacter);

    //  How long must pointer be down on this object to trigger a long press
    [Tooltip ("How long must pointer be down on this object to trigger a long press")]
    public float m_DurationThreshold = 0.5f;

    // Internals
    private bool m_IsPointerDown = false;
    /// <summary>
    /// True once this press has become an item drag rather than a scroll.
    /// </summary>
    private bool m_DragItem = false;
    /// <summary>
    /// Marks that the long-press decision has been made for the current press, so Update stops
    /// re-checking until pointer up.
    /// </summary>
    private bool m_CheckDrag = false;
    /// <summary>
    /// Ensures OnBeginDragHandler fires only once per drag.
    /// </summary>
    private bool m_DragBegin = false;
    /// <summary>
    /// Also acts as the loop condition of both scale coroutines.
    /// </summary>
    public bool m_ScaleLarge = true;
    private float m_TimePressStarted;

    // Drag Feature
    private Vector3 m_Scale;

    public Handler OnPointerEnterHandler;
    public Handler OnPointerPressHandler;
    public Handler OnPointerUpHandler;
    public Handler OnBeginDragHandler;
    public Handler OnDragHandler;
    public Handler OnDragScroll;
    public int m_ID { get; private set; }
    public string m_Name { get; private set; }
    public int m_Cost { get; private set; }
    public int m_Level { get; private set; }

    public void SetData (int id, string name, int level, int cost, Sprite sprite) {
        m_ID = id;
        m_Name = name;
        m_Level = level;
        m_Cost = cost;
        m_CharacterItemImage.sprite = sprite;
        m_CharacterLevelText.text = string.Format ("LV.{0}", level);
        m_CharacterNameText.text = name;
        m_CharacterCostText.text = cost.ToString ();
    }

    #region Update
    void Update () {
        if (m_IsPointerDown && !m_DragItem && !m_CheckDrag) {
            // A long press is satisfied if the duration threshold is met
            if (Time.time - m_TimePressStarted > m_DurationThreshold) {
                // The raw axis is this frame's pointer movement, and any nonzero value counts as a
                // swipe. Example: pressed at t=2.0 with a 0.5 threshold, a still pointer at t=2.6
                // enters drag mode.
                if (Mathf.Abs (Input.GetAxisRaw ("Mouse X")) <= 0) {
                    m_DragItem = true;
                    m_CheckDrag = true;
                    if (OnPointerPressHandler != null) {
                        OnPointerPressHandler (this);
                    }
                } else {
                    m_DragItem = false;
                    m_CheckDrag = true;
                }
            }
        }
    }

    void ChangeDragHost () {
        // The image receives raycasts only after the press has lasted longer than the threshold.
        m_CharacterItemImage.raycastTarget = Time.time - m_TimePressStarted > m_DurationThreshold;
    }

    public void OnDrag (PointerEventData eventData) {
        if (MainManager._manager._teamController.m_CharacterInfoEnable) {
            return;
        }
        // The first drag frame after a long press raises the begin handler once, and every frame
        // raises the drag handler.
        if (OnDragHandler != null && m_DragItem && m_IsPointerDown) {
            if (!m_DragBegin) {
                OnBeginDragHandler (this);
                m_DragBegin = true;
            }
            OnDragHandler (this);
        } else {
            // Clearing m_DragItem keeps the rest of this press with the scroller, since Update no
            // longer checks after m_CheckDrag is set.
            m_DragItem = false;
            // Both the controller and its ScrollRect receive the event, so snapping logic and the
            // scroll itself stay in step.
            m_ScrollController.OnDrag (eventData);
            m_ScrollController._scrollRect.OnDrag (eventData);
        }
    }
    #endregion  

    public void OnPointerDown (PointerEventData eventData) {
        if (MainManager._manager._teamController.m_CharacterInfoEnable) {
            return;
        }
        m_TimePressStarted = Time.time;
        m_IsPointerDown = true;
    }
    #region OnPointerUp

    public void OnPointerUp (PointerEventData eventData) {
        if (MainManager._manager._teamController.m_CharacterInfoEnable) {
            return;
        }
        // Resets the per-press state so the next press starts fresh. m_DragBegin is cleared only
        // when an up handler is subscribed.
        m_IsPointerDown = false;
        m_CheckDrag = false;
        m_DragItem = false;
        if (OnPointerUpHandler != null) {
            m_DragBegin = false;
            OnPointerUpHandler (this);
        }
    }
    #endregion

    /// <summary>
    /// Applies only the alpha of m_DragColor to every child image and text, keeping their RGB, then
    /// jumps to the maximum scale.
    /// </summary>
    public void ScaleNFadeOutItemUI () {
        var images = GetComponentsInChildren<Image> ();
        var texts = GetComponentsInChildren<Text> ();
        var fade = m_DragColor.a;
        foreach (var image in images) {
            image.color = new Color (image.color.r, image.color.g, image.color.b, fade);
        }

        foreach (var text in texts) {
            text.color = new Color (text.color.r, text.color.g, text.color.b, fade);
        }
        transform.localScale = m_MaxDragScale;

    }

    /// <summary>
    /// Lets other code put the card into drag mode as if a long press were in progress.
    /// </summary>
    public void LongPressTrigger () {
        m_DragItem = true;
        m_IsPointerDown = true;
    }

    public void DragScaleSmall () {
        // Does nothing unless the card is dragging or pressed.
        if (m_DragItem == false && m_IsPointerDown == false) {
            return;
        }
        Debug.Log ("ScaleSmall");
        m_ScaleLarge = false;
        StartCoroutine (ScaleSmall ());
    }

    public void DragScaleLarge () {
        if (m_DragItem == false && m_IsPointerDown == false) {
            return;
        }
        Debug.Log ("DragScaleLarge");
        m_ScaleLarge = true;
        StartCoroutine (ScaleLarge ());
    }

    IEnumerator ScaleSmall () {
        // Runs while m_ScaleLarge stays false, so a call to DragScaleLarge stops this loop at its
        // next check.
        while (m_ScaleLarge == false) {
            // MoveTowards advances at most 30 units per frame, so a target within 30 of the
            // current scale is reached in one frame.
            transform.localScale = Vector3.MoveTowards (transform.localScale, m_MinDragScale, 30);
            if (transform.localScale == m_MinDragScale) {
                m_ScaleLarge = true;
                break;
            }
            yield return null;
        }
    }

    IEnumerator ScaleLarge () {
        while (m_ScaleLarge) {
            transform.localScale = Vector3.MoveTowards (transform.localScale, m_MaxDragScale, 30);
            if (transform.localScale == m_MaxDragScale) {
                m_ScaleLarge = false;
                break;
            }
            yield return null;
        }
    }

    public void OnEndDrag (PointerEventData eventData) {
        // End, scroll and begin events pass straight to the ScrollRect, so touching a card scrolls
        // like touching the list.
        m_ScrollController._scrollRect.OnEndDrag (eventData);
    }

    public void OnScroll (PointerEventData eventData) {
        m_ScrollController._scrollRect.OnScroll (eventData);
    }

    public void OnBeginDrag (PointerEventData eventData) {
        m_ScrollController._scrollRect.OnBeginDrag (eventData);
    }

}
