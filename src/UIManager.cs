/*
 * Main-menu controller. The "Langage" PlayerPrefs key selects the language, 0 for French and 1 for
 * English. Awake applies it, MakeEN and MakeFR store it and swap the flag buttons and tribute, and
 * Update re-applies the button groups and tribute every frame from the stored value. Each
 * navigation button starts a coroutine that waits TimeWaitBeforeLoad seconds before loading a
 * scene or quitting.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class UIManager : MonoBehaviour
{
    /// <summary>
    /// Delay in seconds between a button press and the scene load or quit.
    /// </summary>
    private float TimeWaitBeforeLoad = 1.25f;
    [Header("Scene")]
    public string Intro;
    public string SelectLevel;
    public string Crédits;
    public string Menu;

    [Header("Langage")]
    [Header("Button")]
    public GameObject ENButton;
    public GameObject FRButton;
    [Space]
    public GameObject EnglishButtons;
    public GameObject EnglishTribute;
    public GameObject FrenchButtons;
    public GameObject FrenchHommage;

    private void Awake()
    {
        // A missing key reads as 0, so a first launch is in French. A value other than 0 or 1
        // leaves Awake with nothing to do, while Update treats it as English.
        if (PlayerPrefs.GetInt("Langage") == 0)
        {
            FRButton.SetActive(true);
            ENButton.SetActive(false);
            FrenchHommage.SetActive(true);
            EnglishTribute.SetActive(false);
            EnglishButtons.SetActive(false);
            FrenchButtons.SetActive(true);
        }
        if (PlayerPrefs.GetInt("Langage") == 1)
        {
            FRButton.SetActive(false);
            ENButton.SetActive(true);
            FrenchHommage.SetActive(false);
            EnglishTribute.SetActive(true);
            EnglishButtons.SetActive(true);
            FrenchButtons.SetActive(false);
        }
    }
    public void MakeEN()
    {
        FRButton.SetActive(false);
        // Only the flags and tribute change here; the button groups follow on the next Update.
        PlayerPrefs.SetInt("Langage", 1);
        ENButton.SetActive(true);
        FrenchHommage.SetActive(false);
        EnglishTribute.SetActive(true);
    }

    public void MakeFR()
    {
        FRButton.SetActive(true);
        PlayerPrefs.SetInt("Langage", 0);
        ENButton.SetActive(false);
        FrenchHommage.SetActive(true);
        EnglishTribute.SetActive(false);
    }

    private void Update()
    {
        if (PlayerPrefs.GetInt("Langage") == 0)
        {
            EnglishButtons.SetActive(false);
            FrenchButtons.SetActive(true);
            FrenchHommage.SetActive(true);
            EnglishTribute.SetActive(false);
        }
        else
        {
            EnglishButtons.SetActive(true);
            FrenchButtons.SetActive(false);
            FrenchHommage.SetActive(false);
            EnglishTribute.SetActive(true);
        }

    }

    public void PlayButton()
    {
        StartCoroutine(WaitToPlay());
    }

    IEnumerator WaitToPlay()
    {
        yield return new WaitForSeconds(TimeWaitBeforeLoad);
        // FirstTime also reads as 0 until it is set, so only the first press loads Intro and later
        // presses go to SelectLevel.
        if (PlayerPrefs.GetInt("FirstTime") == 0)
        {
            PlayerPrefs.SetInt("FirstTime", 1);
            SceneManager.LoadScene(Intro);
        }
        else
        SceneManager.LoadScene(SelectLevel);
    }
    public void CreditsButton()
    {
        StartCoroutine(WaitToCredits());
    }

    IEnumerator WaitToCredits()
    {
        yield return new WaitForSeconds(TimeWaitBeforeLoad);
        SceneManager.LoadScene(Crédits);
    }
    public void QuitButton()
    {
        StartCoroutine(WaitToQuit());
    }
    IEnumerator WaitToQuit()
    {
        yield return new WaitForSeconds(TimeWaitBeforeLoad);
        // Application.Quit has no effect in the Unity editor.
        Application.Quit();
    }

    public void MenuButton()
    {
        StartCoroutine(WaitToMenu());
    }
    IEnumerator WaitToMenu()
    {
        yield return new WaitForSeconds(TimeWaitBeforeLoad);
        SceneManager.LoadScene(Menu);
    }
}
