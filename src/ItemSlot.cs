/*
 * Drop target for one timeline slot. A dragged object dropped here is re-parented under this
 * slot's parent, placed on the slot and stored in ActionInTimeline.Action at SlotPosNum. Update
 * clears that entry again whenever the parent holds only one child, meaning the dropped object has
 * gone.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class ItemSlot : MonoBehaviour, IDropHandler
{
    public int SlotPosNum;
    public ActionInTimeline ActionInTimeline;
    
    void Update()
    {
        // One child means only the slot itself is left under the parent.
        if (gameObject.transform.parent.transform.childCount == 1)
        {
            ActionInTimeline.Action[SlotPosNum] = null;
        }
    }
    
    public void OnDrop(PointerEventData eventData)
    {
        if (eventData.pointerDrag != null)
        {
            eventData.pointerDrag.GetComponent<RectTransform>().anchoredPosition =
                GetComponent<RectTransform>().anchoredPosition;
            eventData.pointerDrag.GetComponent<RectTransform>().transform.SetParent(gameObject.transform.parent, false);
            // Index 1 places the dropped object directly after the parent's first child.
            eventData.pointerDrag.GetComponent<RectTransform>().transform.SetSiblingIndex(1);
            eventData.pointerDrag.GetComponent<RectTransform>().transform.position = gameObject.transform.position;
            
            // Dropping again on the same slot replaces the stored entry.
            ActionInTimeline.Action[SlotPosNum] = eventData.pointerDrag;
        }
    }
}
