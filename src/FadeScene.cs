using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The fade at the end of a level: textExit gives its Image the FadeCiblé material, then loads
/// NextScene 3 s after FadeEndingScene.
/// </summary>
public class FadeScene : MonoBehaviour
{
    public Material FadeCiblé;

    /// <summary>
    /// Turns the Image opaque over those 3 s.
    /// </summary>
    public void FadeEndingScene()
    {
        Image Fade = GetComponent<Image>();
        Fade.DOColor(new Color(Fade.color.r, Fade.color.g, Fade.color.b, 1), 3f);
    }
}
