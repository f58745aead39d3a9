/*
 * Loads the scene named "SampleScene" immediately, without any transition.
 */
using UnityEngine;
using UnityEngine.SceneManagement;


public class playButton : MonoBehaviour
{
 
public void PlayGame()
	{
		SceneManager.LoadScene("SampleScene");
	}
}
