/*
 * Pops Visuel in on every enable, scaling it to 1.25 in 0.25 s and then back to 1 in 0.2 s.
 * Disable shrinks it to zero in 0.2 s and then deactivates the object.
 */
using DG.Tweening;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class MenuPanelAnimation : MonoBehaviour
{
    public GameObject Visuel;
    private RectTransform VisualRect;

    // Start is called before the first frame update
    void Start()
    {
        VisualRect = Visuel.GetComponent<RectTransform>();
        VisualRect.localScale = Vector3.zero;
    }

    private void OnEnable()
    {
        Sequence ButtonActiveAnimation = DOTween.Sequence();
        ButtonActiveAnimation.Append(Visuel.transform.DOScale(new Vector3(1.25f, 1.25f, 1.25f), 0.25f)).Append(Visuel.transform.DOScale(Vector3.one, 0.2f));
    }

    public void Disable()
    {
        Sequence ButtonActiveAnimation = DOTween.Sequence();
        ButtonActiveAnimation.Append(Visuel.transform.DOScale(Vector3.zero, 0.2f));
        StartCoroutine(WaitToDisable());
    }

    IEnumerator WaitToDisable()
    {
        // This wait matches the 0.2 s shrink, so the object is switched off only once the tween
        // has had time to finish.
        yield return new WaitForSeconds(0.2f);
        this.gameObject.SetActive(false);
    }
}
