/*
 * Mission letter button. Hovering scales it to 2.2 and sets the Animator's hover flag. A click, or
 * an automatic call one second after Start, shows the text, plays the Open animation and paper
 * sound, and tweens the letter to anchored position zero at half scale over one second. OnEnable
 * first puts it back small in a corner. PlayerController also calls OnMouseDown when a level ends.
 */
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class LettreBouton : MonoBehaviour
{
    public GameObject text;
    public bool open;
    public Animator lettreAnimator;
    public RectTransform rect;
    public AudioSource paperSound;
    
    void Start()
    {
        open = false;
        text.SetActive(false);
        StartCoroutine(WhatIsMission());
    }

    public void PointerEnter()
    {
        transform.localScale = new Vector2(2.2f, 2.2f);
        lettreAnimator.SetBool("Mouse_isOver", true);
    }
    
    public void PointerExit()
    {
        transform.localScale = new Vector2(2f, 2f);
        lettreAnimator.SetBool("Mouse_isOver", false);
    }

    public void OnMouseDown()
    {
        text.SetActive(true);
        // open is cleared at the end of every call, so this branch runs on each call and replays
        // the animation, tween and sound.
        if (open == false)
        {
            lettreAnimator.SetBool("Open", true);
            open = true;

            DOTween.Sequence()
                .Append(rect.DOAnchorPos(Vector3.zero, 1f))
                .Join(rect.transform.DOScale(new Vector3(0.5f, 0.5f, 1), 1));
            
            paperSound.Play();
        }

        open = false;
    }

    /// <summary>
    /// Resets the letter to its small corner pose, scale 0.075, each time it is enabled, so the
    /// open tween always starts from the same place.
    /// </summary>
    private void OnEnable()
    {
        rect.transform.position = new Vector3(-825f, 415f, 0);
        rect.transform.localScale = new Vector3(0.075f, .075f, 1f);
    }

    IEnumerator WhatIsMission()
    {
        yield return new WaitForSeconds(1f);
        OnMouseDown();
    }
}
