/*
 * Plays a one-time hand-cursor tutorial animation. WaitActive arms it two seconds after Start.
 * Once OrdreMission is inactive, Update runs InstructionAnimation, which fades the hand in with
 * the open sprite, closes the hand and shows Child, then slides to MainStopPosition over four
 * seconds. It then opens the hand, hides Child, fades out and deactivates this object.
 */
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class DragandDropInstruction : MonoBehaviour
{
    public GameObject OrdreMission;
    private RectTransform rectT;
    public Image Main;
    public GameObject Child;
    public Color AlphaStart;
    public Sprite MainOuverte;
    public Color AlphaEnd;
    public Sprite MainFermer;
    public Vector3 MainStartPosition;
    public Vector3 MainStopPosition;

    /// <summary>
    /// Starts true so Update cannot launch the animation before WaitActive clears it. Update sets
    /// it back to true before starting the coroutine, so one arming gives exactly one run.
    /// </summary>
    private bool One = true;

    private void Awake()
    {
        rectT = GetComponent<RectTransform>();
    }

    private void Start()
    {
        StartCoroutine(WaitActive());
    }

    private void Update()
    {
        if (OrdreMission.activeSelf == false)
        {
            Debug.Log("rgber");
            if (!One)
            {
                One = true;
                StartCoroutine(InstructionAnimation());
            }   
        }
    }

    IEnumerator InstructionAnimation()
    {
        Sequence AnimSeq = DOTween.Sequence();
        
        Main.sprite = MainOuverte;
        AnimSeq.Append(Main.DOColor(AlphaStart, 0.25f));
        // The waits here time the sprite swaps and Child toggles against the tweens appended to
        // AnimSeq.
        yield return new WaitForSeconds(1f);
        Main.sprite = MainFermer;
        Child.SetActive(true);
        yield return new WaitForSeconds(1f);
        AnimSeq.Append(rectT.DOAnchorPos(MainStopPosition, 4f));

        yield return new WaitForSeconds(4f);

        Main.sprite = MainOuverte;
        
        yield return new WaitForSeconds(2f);
        
        Child.SetActive(false);
        AnimSeq.Append(Main.DOColor(AlphaEnd, 0.25f));

        yield return new WaitForSeconds(0.25f);
        
        // Deactivating the object also stops its Update, so the animation cannot restart.
        gameObject.SetActive(false);
    }

    IEnumerator WaitActive()
    {
        yield return new WaitForSeconds(2f);

        One = false;
    }
}
