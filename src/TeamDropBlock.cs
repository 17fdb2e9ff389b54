/*
 * Drop area: when something is dropped on it or the pointer enters it, the event's dragged object,
 * which is null when nothing is being dragged, goes to DropHandler or EnterHandler if set.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class TeamDropBlock : MonoBehaviour, IDropHandler, IPointerEnterHandler {

    public delegate void Handler (GameObject gObject);

    // Inspector Assigned
    public Image m_Image;

    public Handler DropHandler;
    public Handler EnterHandler;
    public Handler ExitHandler;

    /* It need OS function to call here */
    public void OnDrop (PointerEventData eventData) {
        if (DropHandler != null) {
            DropHandler (eventData.pointerDrag);
        }
    }

    public void OnPointerEnter (PointerEventData eventData) {
        if (EnterHandler != null) {
            Debug.Log ("Point");
            EnterHandler (eventData.pointerDrag);
        }
    }
}
