/*
 * Drives shader floats from a single 0–1 value: every frame each AnimationParams property is set
 * to Lerp(Min, Max, TimeToReveal), and FadeOnButton tweens TimeToReveal from 0 to 1 over 0.75 s.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class FadeButton : MonoBehaviour
{
    public bool ImageOrRenderer;
    public AnimationParams[] AnimationsFadeButton;

    [Range(0, 1)]
    public float TimeToReveal;

    Material Material;

    void Awake()
    {

        if (ImageOrRenderer)
        {
            Material = GetComponent<Image>().material;
        }
        else
        {
            Material = GetComponent<Renderer>().material;
        }
        TimeToReveal = 0;
    }

    // Update is called once per frame
    void Update()
    {
        foreach (AnimationParams param in AnimationsFadeButton)
        {
            // With Min 0 and Max 2, halfway through the tween the property is 1.
            Material.SetFloat(param.Property, Mathf.Lerp(param.Min, param.Max, TimeToReveal));
        }

    }

    public void FadeOnButton()
    {
        DOTween.To(x => TimeToReveal = x, 0, 1, 0.75f);
    }
}
