using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The fade at the end of the intro: CinéTime loads NextLevel 1.5 s after FadeChangeScene.
/// </summary>
public class FadeStartMenu : MonoBehaviour
{
    /// <summary>
    /// Turns the Image opaque over those 1.5 s.
    /// </summary>
    public void FadeChangeScene()
    {
        Image Fade = GetComponent<Image>();
        Fade.DOColor(new Color(Fade.color.r, Fade.color.g, Fade.color.b, 1), 1.5f);
    }
}
