/*
 * Builds the level-select list from the children of NiveauxContainers, keeping each object and its
 * name. Start shows a level whose PlayerPrefs key holds 1, which PlayerController.Awake writes,
 * and hides one holding 0 or missing, since GetInt returns 0 then. Any other value leaves the
 * object as it is.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class SelectLevel : MonoBehaviour
{
    public GameObject NiveauxContainers;
    public List<GameObject> Niveau;
    public List<string> LevelName;

    private void Awake()
    {
        foreach (Transform box in NiveauxContainers.transform)
        {
            // Entries are appended, so Niveau and LevelName share indexes only when both start
            // empty.
            Niveau.Add(box.gameObject);
            
            LevelName.Add(box.name);
        }
    }

    private void Start()
    {
        for (int i = 0; i < Niveau.Count; i++)
        {
            if (PlayerPrefs.GetInt(LevelName[i]) == 0)
            {
                Niveau[i].SetActive(false);
            }
            if (PlayerPrefs.GetInt(LevelName[i]) == 1)
            {
                Niveau[i].SetActive(true);
            }
        }
    }
}
