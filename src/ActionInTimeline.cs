/*
 * Runs a level's action timeline. Start records the slot objects under SlotBakcground and the
 * starting position of every Movable. PlayTimeLine locks editing and starts a coroutine that walks
 * the slots in order, setting flags on the player or soldiers for each action and scrolling the
 * slot strip left about 100 units per slot. ReloadTimeLine stops that coroutine, puts every
 * Movable back, unlocks editing and scrolls the strip back to x = 125. Action and Slot are read by
 * the same index, so Action[i] is the action placed in Slot[i].
 */
using DG.Tweening;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class ActionInTimeline : MonoBehaviour
{
    public GameObject SlotBakcground;
    public List<GameObject> Action;
    public PlayerController Player;
    public List<GameObject> Slot;
    public List<GameObject> Movable;
    /// <summary>
    /// Index-aligned with Movable: SavePositionMovable[i] is the position Movable[i] had at Start,
    /// and ReloadTimeLine restores it.
    /// </summary>
    public List<Vector3> SavePositionMovable;
    /// <summary>
    /// Objects that ReloadTimeLine switches back on; nothing in this class switches them off.
    /// </summary>
    public List<GameObject> DesactivableObject;
    public GameObject PlayBut;
    public GameObject StopBut;
    public GameObject ReloadPos;
    public GameObject SlotFin;

    private void Start()
    {
        PlayBut.SetActive(true);
        StopBut.SetActive(false);
        ReloadPos.SetActive(false);
        //Save timeline's slot
        Action.Capacity = SlotBakcground.transform.childCount - 1;
        Slot.Capacity = SlotBakcground.transform.childCount - 1;

        for (int i = 0; i < Action.Capacity; i++)
        {
            Action.Add(null);
        }

        // Only children tagged "Slot" become slots, kept in hierarchy order, which is also the
        // order the timeline plays them in.
        foreach (Transform child in SlotBakcground.transform)
        {
            if (child.gameObject.tag == "Slot")
            {
                Slot.Add(child.gameObject);
            }
        }
        //Save movable's posision
        SavePositionMovable.Capacity = Movable.Count;
        for (int i = 0; i < Movable.Count; i++)
        {
            SavePositionMovable.Add(Movable[i].transform.position);
        }

    }

    private void Update()
    {
        // A slot with exactly two children counts as empty, the same test AdditionnalMovement uses
        // to reset its repeat count; running every frame, this clears the Action entry as soon as
        // a slot is emptied.
        for (int i = 0; i < Slot.Count; i++)
        {
            if (Slot[i].transform.childCount == 2)
            {
                Action[i] = null;
            }
        }
        
    }

    public void PlayTimeLine()
    {
        // Snaps the strip to x = 125, the same x that TimelineResetPos tweens back to, so every
        // run starts from one position.
        SlotBakcground.GetComponent<RectTransform>().anchoredPosition = new Vector3(125, 0, 0);
        for (int i = 0; i < Slot.Count; i++)
        {
            // Editing is locked: the slot's ItemSlot is disabled and AdditionnalMovement hides its
            // plus and minus buttons until ReloadTimeLine turns both back on.
            Slot[i].GetComponentInChildren<ItemSlot>().enabled = false;
            Slot[i].GetComponent<AdditionnalMovement>().EditTimeLine = false;
        }
        // One second per slot step.
        StartCoroutine(TimeLineDuration(1));
        PlayBut.SetActive(false);
        ReloadPos.SetActive(true);
    }

    public void ReloadTimeLine()
    {
        // Stops TimeLineDuration mid-run; DOTween tweens it has already started on the strip are
        // not coroutines and keep running.
        StopAllCoroutines();
        for (int i = 0; i < Movable.Count; i++)
        {
            if (Movable[i].GetComponent<SoldatController>())
            {
                Movable[i].transform.position = SavePositionMovable[i];
                // Soldiers also get their timeline, detection and block state reset through their
                // own components.
                Movable[i].GetComponent<SoldatController>().movePoint = Movable[i].transform;
                Movable[i].GetComponent<SoldatOrdeMovement>().StopTimeLine();
                Movable[i].GetComponent<SoldatOrdeMovement>().ReloadSoldatDetection();
                Movable[i].GetComponent<SoldatController>().ResetBlockFav();
            }
            Movable[i].transform.position = SavePositionMovable[i];
            Movable[i].GetComponent<PlayerController>().movePoint = Movable[i].transform;
        }

        for (int i = 0; i < Slot.Count; i++)
        {
            Slot[i].GetComponentInChildren<ItemSlot>().enabled = true;
            Slot[i].GetComponent<AdditionnalMovement>().EditTimeLine = true;
        }
        for (int i = 0; i < DesactivableObject.Count; i++)
        {
            DesactivableObject[i].gameObject.SetActive(true);
        }
        Player.GetComponent<PlayerController>().ReloadAllValue();
        // Waits 0.5 s, then tweens the strip back to x = 125 over 1 s.
        StartCoroutine(TimelineResetPos());
        ReloadPos.SetActive(false);
        PlayBut.SetActive(true);
    }

    /// <summary>
    /// Each iteration plays Action[i] in Slot[i]. A scrolling step calls DOAnchorPosX from the
    /// strip's current x and then waits TimeBetweenToSLot, the same length as the tween. Movement,
    /// Carton and Wait split the 100-unit slot width across NumOfRepeat steps: with NumOfRepeat 4,
    /// each step moves 25 units and waits 1 s, so the slot takes 4 s and the strip still moves 100
    /// units. Pioche and Bois ignore NumOfRepeat and take one step.
    /// </summary>
    IEnumerator TimeLineDuration(float TimeBetweenToSLot)
    {
        for (int i = 0; i < Action.Count; i++)
        {
            if (Action[i] != null)
            {
                if (Action[i].gameObject.tag == "Movement")
                {
                    for (int repeat = 0; repeat < Slot[i].GetComponent<AdditionnalMovement>().NumOfRepeat; repeat++)
                    {
                        // The move order is reassigned on every repeat from the dragged item's
                        // MovementOrdre.
                        Player.OrdreMovement = Action[i].gameObject.GetComponent<DragAndDrop>().ItemObject.MovementOrdre;
                        Sequence Fluide = DOTween.Sequence();
                        Fluide.Append(SlotBakcground.GetComponent<RectTransform>().DOAnchorPosX(SlotBakcground.GetComponent<RectTransform>().anchoredPosition.x - 100.0f / Slot[i].GetComponent<AdditionnalMovement>().NumOfRepeat, TimeBetweenToSLot, false));
                        yield return new WaitForSeconds(TimeBetweenToSLot);
                    }

                }

                if (Action[i].gameObject.tag == "Pioche")
                {
                    Player.GetComponent<PlayerController>().PiocheActivate = true;
                    Sequence Fluide = DOTween.Sequence();
                    Fluide.Append(SlotBakcground.GetComponent<RectTransform>().DOAnchorPosX(SlotBakcground.GetComponent<RectTransform>().anchoredPosition.x - 100, TimeBetweenToSLot, false));
                    yield return new WaitForSeconds(TimeBetweenToSLot);
                }

                if (Action[i].gameObject.tag == "Carton")
                {
                    // While this loop runs, isCartoning stays true and every soldier has
                    // CanBeDetecte set to false.
                    for (int repeat = 0; repeat < Slot[i].GetComponent<AdditionnalMovement>().NumOfRepeat; repeat++)
                    {
                        Player.GetComponent<PlayerController>().isCartoning = true;
                        for (int soldatdetect = 0; soldatdetect < Movable.Count; soldatdetect++)
                        {
                            if (Movable[soldatdetect].GetComponent<SoldatController>())
                            {
                                Movable[soldatdetect].GetComponent<SoldatOrdeMovement>().CanBeDetecte = false;
                            }
                        }
                        Sequence Fluide = DOTween.Sequence();
                        Fluide.Append(SlotBakcground.GetComponent<RectTransform>().DOAnchorPosX(SlotBakcground.GetComponent<RectTransform>().anchoredPosition.x - 100.0f / Slot[i].GetComponent<AdditionnalMovement>().NumOfRepeat, TimeBetweenToSLot, false));
                        yield return new WaitForSeconds(TimeBetweenToSLot);
                    }
                    Player.GetComponent<PlayerController>().isCartoning = false;
                    // After the repeats, one extra interval passes with isCartoning already false
                    // before soldiers become detectable again, so a Carton slot with NumOfRepeat 3
                    // lasts 4 intervals.
                    yield return new WaitForSeconds(TimeBetweenToSLot);
                    for (int soldatdetect = 0; soldatdetect < Movable.Count; soldatdetect++)
                    {
                        if (Movable[soldatdetect].GetComponent<SoldatController>())
                        {
                            Movable[soldatdetect].GetComponent<SoldatOrdeMovement>().CanBeDetecte = true;
                        }
                    }
                }

                if (Action[i].gameObject.tag == "Bois")
                {
                    Player.GetComponent<PlayerController>().Take = true;
                    Sequence Fluide = DOTween.Sequence();
                    Fluide.Append(SlotBakcground.GetComponent<RectTransform>().DOAnchorPosX(SlotBakcground.GetComponent<RectTransform>().anchoredPosition.x - 100, TimeBetweenToSLot, false));
                    yield return new WaitForSeconds(TimeBetweenToSLot);
                }

                if (Action[i].gameObject.tag == "Wait")
                {
                    for (int repeat = 0; repeat < Slot[i].GetComponent<AdditionnalMovement>().NumOfRepeat; repeat++)
                    {
                        Sequence Fluide = DOTween.Sequence();
                        Fluide.Append(SlotBakcground.GetComponent<RectTransform>().DOAnchorPosX(SlotBakcground.GetComponent<RectTransform>().anchoredPosition.x - 100.0f / Slot[i].GetComponent<AdditionnalMovement>().NumOfRepeat, TimeBetweenToSLot, false));
                        yield return new WaitForSeconds(TimeBetweenToSLot);
                    }
                }

            }
            else
            {
                // Empty slot: the strip scrolls and the step waits only while SlotFin's world x is
                // above -11.9; otherwise the loop moves on to the next slot with no wait.
                Debug.Log(i + ":No Object Found");
                if (SlotFin.transform.position.x > -11.9f)
                {
                    Sequence Fluide = DOTween.Sequence();
                    Fluide.Append(SlotBakcground.GetComponent<RectTransform>().DOAnchorPosX(SlotBakcground.GetComponent<RectTransform>().anchoredPosition.x - 100, TimeBetweenToSLot, false));
                    yield return new WaitForSeconds(TimeBetweenToSLot);
                }

            }
        }
    }

    IEnumerator TimelineResetPos()
    {
        yield return new WaitForSeconds(0.5f);
        Sequence Fluide = DOTween.Sequence();
        Fluide.Append(SlotBakcground.GetComponent<RectTransform>().DOAnchorPosX(125, 1, false));
    }
}
