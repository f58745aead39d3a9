/*
 * Each frame, writes the number of children under ReferenceParent into this object's Text.
 */
using UnityEngine;
using UnityEngine.UI;

public class ItemRestant : MonoBehaviour
{
    public GameObject ReferenceParent;
    private Text ItemRest;

    private void Start()
    {
        ItemRest = GetComponent<Text>();
    }
    
    void Update()
    {
        ItemRest.text = $"{ReferenceParent.transform.childCount}";
    }
}
