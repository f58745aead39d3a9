/*
 * MenuButton loads the scene named by Menu after 1.25 seconds, using a coroutine so the caller
 * returns at once.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class MenuScene : MonoBehaviour
{
    public string Menu;
    
    public void MenuButton()
    {
        StartCoroutine(WaitToMenu());
    }

    IEnumerator WaitToMenu()
    {
        yield return new WaitForSeconds(1.25f);
        SceneManager.LoadScene(Menu);
    }
}
