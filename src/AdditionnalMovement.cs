/*
 * Per-slot repeat counter. Every frame it writes NumOfRepeat into NbRepeat. While EditTimeLine is
 * true it shows the change-value panel for a Movement, Carton or Wait child, and hides the minus
 * or plus button at that tag's bound. ActionInTimeline switches EditTimeLine and reads NumOfRepeat
 * when it plays the slot.
 */
using UnityEngine;
using UnityEngine.UI;

public class AdditionnalMovement : MonoBehaviour
{
    public GameObject ButtonChangeValue;
    public GameObject Plus;
    public GameObject Moins;
    public Text NbRepeat;
    int MinRepeat;
    int MaxRepeat;
    public bool EditTimeLine;
    public int NumOfRepeat;

    void Start()
    {
        ButtonChangeValue.SetActive(false);
        EditTimeLine = true;
    }

    void Update()
    {
        NbRepeat.text = NumOfRepeat + "";

        if (EditTimeLine)
        {
            Plus.SetActive(true);
            Moins.SetActive(true);
            foreach (Transform child in this.transform)
            {
                if (child.tag == "Movement")
                {
                    ButtonChangeValue.SetActive(true);
                    MinRepeat = 1;
                    // Movement and Wait allow 1 to 15 repeats, Carton 1 to 5; with Carton at 5 the
                    // plus button is hidden.
                    MaxRepeat = 15;
                }

                if (child.tag == "Carton")
                {
                    ButtonChangeValue.SetActive(true);
                    MinRepeat = 1;
                    MaxRepeat = 5;
                }

                if (child.tag == "Wait")
                {
                    ButtonChangeValue.SetActive(true);
                    MinRepeat = 1;
                    MaxRepeat = 15;
                }

                if (NumOfRepeat == MinRepeat)
                {
                    Moins.SetActive(false);
                }
                if (NumOfRepeat > MinRepeat && NumOfRepeat < MaxRepeat)
                {
                    Plus.SetActive(true);
                    Moins.SetActive(true);
                }
                if (NumOfRepeat == MaxRepeat)
                {
                    Plus.SetActive(false);
                }
            }
        }
        else
        {
            Plus.SetActive(false);
            Moins.SetActive(false);
        }

        // Two children means the slot is empty, the same test ActionInTimeline uses, so the panel
        // hides and the count returns to 1.
        if (this.gameObject.transform.childCount == 2)
        {
            ButtonChangeValue.SetActive(false);
            NumOfRepeat = 1;
        }
    }

    public void RepeatPlus()
    {
        // There is no clamping here; the count stays in range only because Update hides the button
        // at each end.
        NumOfRepeat++;
    }

    public void RepeatMoins()
    {
        NumOfRepeat--;
    }
}
