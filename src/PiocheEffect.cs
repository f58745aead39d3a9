/*
 * Holds a private DragAndDrop field; its Start, Update and effect bodies are empty.
 */
using UnityEngine;

public class PiocheEffect : MonoBehaviour
{
    private DragAndDrop dragAndDrop;
    
    void Start()
    {

    }

    void Update()
    {

    }

    void effect()
    {

    }
}
