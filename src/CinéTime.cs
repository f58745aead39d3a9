/*
 * Waits Time seconds, starts the fade, then loads NextLevel 1.5 s later; inside this class Time
 * names the float field, not Unity's Time class.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class CinéTime : MonoBehaviour
{
    public string NextLevel;
    public GameObject Fade;
    public float Time;

    void Start()
    {
        StartCoroutine(Switch());
    }

    IEnumerator Switch()
    {
        yield return new WaitForSeconds(Time);
        Fade.SetActive(true);
        Fade.GetComponent<FadeStartMenu>().FadeChangeScene();
        yield return new WaitForSeconds(1.5f);
        SceneManager.LoadScene(NextLevel);
    }
}
