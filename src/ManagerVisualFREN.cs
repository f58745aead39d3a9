/*
 * Each frame, chooses the inventory background sprite from the saved "Langage" preference: 0 gives
 * French and any other value English. With Intro set it uses the movement-only sprites, otherwise
 * the full background.
 */
using UnityEngine;
using UnityEngine.UI;

public class ManagerVisualFREN : MonoBehaviour
{
    public Image FondInventaire;
    public bool Intro;
    
    [Header("Deplacement / Action")]
    public Sprite MouvementFR;
    public Sprite MovementEN;
    
    [Space]
    public Sprite FullFondFR;
    public Sprite FullFondEN;

    void Update()
    {
        if (Intro)
        {
            if (PlayerPrefs.GetInt("Langage") == 0)
            {
                FondInventaire.sprite = MouvementFR;
            }
            else
            {
                FondInventaire.sprite = MovementEN;
            }

            // Returning here keeps the full-background branch from overwriting the intro sprite.
            return;
        }
        if (PlayerPrefs.GetInt("Langage") == 0)
        {
            FondInventaire.sprite = FullFondFR;
        }
        else
        {
            FondInventaire.sprite = FullFondEN;
        }
    }
}
