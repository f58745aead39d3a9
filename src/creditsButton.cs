/*
 * Loads the scene named "Credits" at once, with no delay or fade.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class creditsButton : MonoBehaviour
{

    public void loadCredits()
    {
        SceneManager.LoadScene("Credits");
    }

}
