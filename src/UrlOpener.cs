/*
 * Open hands Url to Application.OpenURL, for example from a button.
 */
using UnityEngine;

public class UrlOpener : MonoBehaviour
{
    public string Url;

    public void Open()
    {
        Application.OpenURL(Url);
    }
}
