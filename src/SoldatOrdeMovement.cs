using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The soldier's own timeline: its patrol orders, one a second and over again, and the player it
/// watches through its PlayerController's blockFov.
/// </summary>
public class SoldatOrdeMovement : MonoBehaviour
{
    public List<ItemPrefabScript> Ordre;
    public PlayerController Player;
    public bool CanBeDetecte = true;

    private PlayerController Soldat;

    private void Awake()
    {
        Soldat = GetComponent<PlayerController>();
    }

    /// <summary>
    /// A player inside the vision is stopped, and the patrol with it, unless the box (Carton) has
    /// turned CanBeDetecte off.
    /// </summary>
    private void Update()
    {
        if (CanBeDetecte && !Player.HasDetected && Soldat.blockFov.GetComponent<Collider2D>().OverlapPoint(Player.transform.position))
        {
            Player.StopAll();
            StopTimeLine();
        }
    }

    public void PlayTimeLine()
    {
        StartCoroutine(Patrol(1));
    }

    public void StopTimeLine()
    {
        StopAllCoroutines();
    }

    /// <summary>
    /// A reload can stop the player's timeline inside a Carton step that turned detection off.
    /// </summary>
    public void ReloadSoldatDetection()
    {
        CanBeDetecte = true;
    }

    IEnumerator Patrol(float TimeBetweenOrders)
    {
        for (int i = 0; Ordre.Count > 0; i = (i + 1) % Ordre.Count)
        {
            Soldat.OrdreMovement = Ordre[i].MovementOrdre;
            yield return new WaitForSeconds(TimeBetweenOrders);
        }
    }
}
