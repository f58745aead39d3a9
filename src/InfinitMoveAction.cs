/*
 * Keeps one draggable action as a child of this button. Start spawns one, and Update spawns a
 * replacement whenever the child count falls to zero, giving each copy this object as its
 * ParentButton and the shared canvas.
 */
using UnityEngine;

public class InfinitMoveAction : MonoBehaviour
{
    public Canvas Canvas;
    private RectTransform Rect;

    public GameObject PrefabMoveAction;
    private GameObject NewMove;


    void Start()
    {
        Rect = GetComponent<RectTransform>();
        InstNewAction();
    }

    // Update is called once per frame
    void Update()
    {
        if (this.transform.childCount == 0)
        {
            InstNewAction();

        }
    }

    void InstNewAction()
    {
        NewMove = Instantiate(PrefabMoveAction, Rect.position, Quaternion.identity);
        NewMove.GetComponent<DragAndDrop>().ParentButton = this.gameObject;
        NewMove.transform.SetParent(this.gameObject.transform);
        NewMove.GetComponent<DragAndDrop>().canvas = Canvas;

    }
}
