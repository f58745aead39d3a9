using UnityEngine;
using UnityEngine.EventSystems;

/// <summary>
/// An action card. Dragged, it leaves its button or slot for the canvas and lets the slot under it
/// take the drop (ItemSlot.OnDrop); a card that no slot took goes back under ParentButton.
/// </summary>
public class DragAndDrop : MonoBehaviour, IBeginDragHandler, IDragHandler, IEndDragHandler
{
    public ItemPrefabScript ItemObject;
    public GameObject ParentButton;
    public Canvas canvas;

    private RectTransform rectTransform;
    private CanvasGroup canvasGroup;

    private void Awake()
    {
        rectTransform = GetComponent<RectTransform>();
        canvasGroup = GetComponent<CanvasGroup>();
    }

    /// <summary>
    /// Under the canvas, the button sees no child and makes the next card, and a slot left behind
    /// clears its action.
    /// </summary>
    public void OnBeginDrag(PointerEventData eventData)
    {
        transform.SetParent(canvas.transform);
        canvasGroup.blocksRaycasts = false;
    }

    public void OnDrag(PointerEventData eventData)
    {
        rectTransform.anchoredPosition += eventData.delta / canvas.scaleFactor;
    }

    public void OnEndDrag(PointerEventData eventData)
    {
        canvasGroup.blocksRaycasts = true;
        if (transform.parent == canvas.transform)
        {
            transform.SetParent(ParentButton.transform);
            transform.position = ParentButton.transform.position;
        }
    }
}
