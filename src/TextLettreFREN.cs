/*
 * Holds French and English intro and end texts for a level's letter. Each frame it writes the one
 * matching LevelComplete and the saved "Langage" preference (0 French, otherwise English) into
 * TextDisplay. Because of that, any text written to TextDisplay from elsewhere is replaced on the
 * next frame.
 */
using UnityEngine;
using UnityEngine.UI;

public class TextLettreFREN : MonoBehaviour
{
    [TextArea(5, 10)] public string TexteIntroLevelFR;
    [TextArea(5, 10)] public string TexteFinLevelFR;
    
    [Space]
    [TextArea(5, 10)] public string TexteIntroLevelEN;
    [TextArea(5, 10)] public string TexteEndLevelEN;

    public Text TextDisplay;
    public bool LevelComplete;
    

    private void Awake()
    {
        // Every level starts on its intro text until PlayerController or LevelCompleted sets the
        // flag.
        LevelComplete = false;
        TextDisplay = GetComponent<Text>();
    }

    private void Update()
    {
        if (LevelComplete == false)
        {
            if (PlayerPrefs.GetInt("Langage") == 0)
            {
                TextDisplay.text = TexteIntroLevelFR;
            }
            else
            {
                TextDisplay.text = TexteIntroLevelEN;
            }
        }
        
        if (LevelComplete)
        {
            if (PlayerPrefs.GetInt("Langage") == 0)
            {
                TextDisplay.text = TexteFinLevelFR;
            }
            else
            {
                TextDisplay.text = TexteEndLevelEN;
            }
        }
    }

    /// <summary>
    /// Same effect as setting LevelComplete directly, for use as a UI or event callback.
    /// </summary>
    public void LevelCompleted()
    {
        LevelComplete = true;
    }
}
