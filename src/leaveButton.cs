/*
 * Quits the application immediately; in the editor the call has no effect.
 */
using UnityEngine;
using UnityEngine.SceneManagement;


public class leaveButton : MonoBehaviour
{
 
public void leaveGame()
	{
		Application.Quit();
	}
}
