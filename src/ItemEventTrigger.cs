/*
 * Shows the item info panel for itemKey through MainManager's map controller while the pointer is
 * over this object, and closes it when the pointer leaves.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using static GameDefinition;

public class ItemEventTrigger : MonoBehaviour, IPointerEnterHandler, IPointerExitHandler
{
    public ItemKey itemKey;

    public void OnPointerEnter(PointerEventData eventData)
    {
        MainManager._manager._mapController.OpenItemInfo(itemKey);
    }

    public void OnPointerExit(PointerEventData eventData)
    {
        MainManager._manager._mapController.CloseItemInfo();
    }
}
