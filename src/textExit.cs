/*
 * Handles one click on a letter screen. If LComplete is false, the rectOther panel shrinks and
 * slides to anchor (-825, 415) over 1 s, and then this object deactivates. If it is true, the fade
 * is shown with its FadeCiblé material and NextScene loads 3 s after FadeEndingScene starts.
 * asClick lets only the first click act.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using DG.Tweening;
using UnityEngine.UI;

public class textExit : MonoBehaviour
{
    public GameObject FadeScene;
    public GameObject Player;
    public string NextScene;
    private bool asClick;
    public TextLettreFREN TexteLettre;
    public RectTransform rectOther;

    public bool LComplete;


    /// <summary>
    /// asClick is cleared 1 s after each enable, so after a click the object ignores clicks for its
    /// first second when it comes back; on its first enable asClick is already false.
    /// </summary>
    void OnEnable()
    {
        StartCoroutine(WaitingTime());
    }

    // Update is called once per frame
    void Update()
    {
        if (!asClick && Input.GetMouseButtonDown(0))
        {
            asClick = true;
            if (!LComplete)
            {
                StartCoroutine(timeDesactive());
            }
            if (LComplete)
            {
                FadeScene.SetActive(true);
                FadeScene.GetComponent<Image>().material = FadeScene.GetComponent<FadeScene>().FadeCiblé;
                FadeScene.GetComponent<RectTransform>().localPosition = new Vector3(0, 0, -6250);
                StartCoroutine(NextLevel());
            }
        }
    }
    IEnumerator timeDesactive()
    {
        rectOther.position = Vector3.zero;
        rectOther.transform.localScale = new Vector3(0.5f,0.5f,1);
        Sequence PositionSeq = DOTween.Sequence();
        PositionSeq.Append(rectOther.DOAnchorPos(new Vector3(-825, 415, 0), 1, false)).Join(rectOther.transform.DOScale(new Vector3(0.075f,0.075f,1), 1));

        yield return new WaitForSeconds(1f);
        this.gameObject.SetActive(false);

    }

    IEnumerator NextLevel()
    {
        FadeScene.GetComponent<FadeScene>().FadeEndingScene();
        yield return new WaitForSeconds(3);
        SceneManager.LoadScene(NextScene);
    }

    IEnumerator WaitingTime()
    {
        yield return new WaitForSeconds(1);
        asClick = false;
    }
}
