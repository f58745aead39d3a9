/*
 * Loads the scene named "Menu" immediately, replacing the current scene.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
public class inGameMenu : MonoBehaviour
{
    public void getBack()
    {
        SceneManager.LoadScene("Menu");
    }
}
