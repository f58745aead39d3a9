/*
 * Grid movement and level interaction for the player and, when soldat is set, for soldiers. Update
 * consumes one-shot order strings, steps movePoint one unit if no StopMovement collider is in the
 * way, and glides the body toward movePoint until HasDetected freezes it. Triggers add keys to the
 * inventory UI and remember walls and beds, which FixedUpdate breaks or takes once PiocheActivate
 * or Take is set. The door compares ConditionPorte with the item count, then WaitLevelFinish stops
 * the timeline and opens the letter. ReloadAllValue restores the level for a retry.
 */
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class PlayerController : MonoBehaviour
{
    #region PublicValue
    public string NameLevel;
    /// <summary>
    /// Minimum number of collected items for the door to mark the level complete; touching the door
    /// ends the level either way.
    /// </summary>
    public int ConditionPorte;

    /// <summary>
    /// Target cell the body glides toward; Start detaches it so the body's motion does not drag it
    /// along.
    /// </summary>
    public Transform movePoint;
    /// <summary>
    /// "1x" left, "x1" right, "y1" up, "1y" down; Update clears each order as it reads it.
    /// </summary>
    public string OrdreMovement;
    public LayerMask StopMovement;
    public Animator anim;
    public GameObject blockFov;

    private Vector3 SaveStartRotation;
    private Vector3 SaveStartPosition;
    
    public bool soldat;
    public bool PiocheActivate;
    private bool trig;
    public GameObject ObjectTrig;
    #endregion

    #region Ennemysettings
    public static PlayerController instance;
    public float moveSpeed = 5f;
    public ParticleSystem breakWall;
    public bool HasDetected = false;
    #endregion
    
    #region Carton/ChildCollider/Panier/Inventaire
    public GameObject ChildCollider;
    public GameObject Carton;
    public List<GameObject> InteractibleObject;
    public GameObject ClefPrefab;
    public GameObject BoisPrefab;
    public GameObject Inventaire; 
    /// <summary>
    /// Count of collected keys and wood. Only the first item gets an icon; later ones show
    /// InventaireCounter instead.
    /// </summary>
    private int InventaireNbObject = 0;
    public GameObject InventaireCounter;
    private Text InventaireNum;
    public bool isCartoning;

    /// <summary>
    /// The single icon created for the first item; ReloadAllValue destroys it.
    /// </summary>
    private GameObject ObjectInInventory;
    #endregion

    #region FinalCollider/Panel
    public BoxCollider2D collider1; 
    public BoxCollider2D collider2;
    public GameObject LettreBouton;
    public GameObject OrdreMission;
    public GameObject FinalText;
    public ActionInTimeline TimeLine;
    public GameObject Fade;
    #endregion
    
    #region Remplacement de l'objet
    public List<GameObject> RemplaceObjet;
    public GameObject LitCassé;
    #endregion

    public bool Take;
    
    void Awake()
    {
        // Stores 1 under this level's name, which SelectLevel reads to show the level in the menu.
        PlayerPrefs.SetInt(NameLevel, 1);
    }

    private void Start()
    {
        if (!soldat)
        {
            movePoint.parent = null;
            // Looks the object up by the name "Collider" in the loaded scenes.
            ChildCollider = GameObject.Find("Collider");
            InventaireNbObject = 0;
            InventaireNum = InventaireCounter.GetComponentInChildren<Text>();
        }

        if (soldat)
        {
            movePoint.parent = null;
            SaveStartRotation = blockFov.transform.eulerAngles;
            SaveStartPosition = blockFov.transform.position;
        }
    }

    void Update()
    {
        anim.SetBool("isHiding", isCartoning);
        
        if (!HasDetected)
        {
            // At moveSpeed 5, a one-unit step takes 0.2 s. While HasDetected is true the body
            // stands still, even though orders can still move movePoint.
            transform.position = Vector3.MoveTowards(transform.position, movePoint.position, moveSpeed * Time.deltaTime);
        }
        
        if (OrdreMovement == "1x")
        {
            OrdreMovement = null;
            MoveLeft();
            // The facing direction is set even when the move is blocked: left 3, right 1, up 2,
            // down 0.
            anim.SetInteger("facingDirection", 3);
        }

        if (OrdreMovement == "x1")
        {
            OrdreMovement = null;
            MoveRight();
            anim.SetInteger("facingDirection", 1);
        }

        if (OrdreMovement == "y1")
        {
            OrdreMovement = null;
            MoveUp();
            anim.SetInteger("facingDirection", 2);
        }

        if (OrdreMovement == "1y")
        {
            OrdreMovement = null;
            MoveDown();
            anim.SetInteger("facingDirection", 0);
        }

        // Soldiers skip this because InventaireNum is only looked up for the player in Start.
        if (!soldat)
        {
            InventaireNum.text = $"{InventaireNbObject}";
        }
    }

    public void MoveLeft()
    {
        // Tests a 0.2-radius circle at the centre of the next cell; for example, with movePoint at
        // (3,2) it checks (2,2). Any StopMovement collider there cancels the step.
        if (!Physics2D.OverlapCircle(movePoint.position + new Vector3(-1,0,0), .2f, StopMovement))
        {
            movePoint.position += new Vector3(-1, 0, 0);
            StartCoroutine(walking());
            if (soldat)
            {
                // The view blocker turns to face the move, with an offset of 0.42 sideways or 0.45
                // vertically. It is placed from the body's current position, which may still be
                // gliding toward the previous cell.
                blockFov.transform.eulerAngles = new Vector3(0,0,-90);
                blockFov.transform.position = new Vector3(transform.position.x - 0.42f, transform.position.y , 0);
            }
        }
    }

    public void MoveRight()
    {
        if (!Physics2D.OverlapCircle(movePoint.position + new Vector3(1,0,0), .2f, StopMovement))
        {
            movePoint.position += new Vector3(1, 0, 0);
            StartCoroutine(walking());
            if (soldat)
            {
                blockFov.transform.eulerAngles = new Vector3(0,0,90);
                blockFov.transform.position = new Vector3(transform.position.x + 0.42f, transform.position.y , 0);
            }
        }
    }

    public void MoveUp()
    {
        if (!Physics2D.OverlapCircle(movePoint.position + new Vector3(0,1,0), .2f, StopMovement))
        {
            movePoint.position += new Vector3(0, 1, 0);
            StartCoroutine(walking());
            if (soldat)
            {
                blockFov.transform.eulerAngles = new Vector3(0,0,180);
                blockFov.transform.position = new Vector3(transform.position.x, transform.position.y + 0.45f , 0);
            }
        }
    }
    
    
    public void MoveDown()
    {
        if (!Physics2D.OverlapCircle(movePoint.position + new Vector3(0,-1,0), .2f, StopMovement))
        {
            movePoint.position += new Vector3(0, -1, 0);
            StartCoroutine(walking());
            if (soldat)
            {
                blockFov.transform.eulerAngles = new Vector3(0,0,0);
                blockFov.transform.position = new Vector3(transform.position.x, transform.position.y - 0.45f , 0);
            }
        }
    }

    /// <summary>
    /// Holds the walking animation for 0.3 s per accepted step.
    /// </summary>
    IEnumerator walking()
    {
        anim.SetBool("isWalking", true);
        yield return new WaitForSeconds(.3f);
        anim.SetBool("isWalking", false);
    }

    /// <summary>
    /// Freezes the glide in Update without changing movePoint.
    /// </summary>
    public void StopAll()
    {
        HasDetected = true;
    }

    /// <summary>
    /// Puts the level back for a retry: reactivates each interactable, drops the inventory icon and
    /// count, and clears the Take and pickaxe flags.
    /// </summary>
    public void ReloadAllValue()
    {
        PiocheActivate = false;
        HasDetected = false;
        
        for (int i = 0; i < InteractibleObject.Count; i++)
        {
            InteractibleObject[i].SetActive(true);
        }

        // More than one child means an icon sits beside the inventory's own child.
        if (Inventaire.transform.childCount > 1)
        {
            Destroy(ObjectInInventory);
        }

        InventaireNbObject = 0;

        Take = false;

        // Only the list is emptied here.
        RemplaceObjet.Clear();
    }

    /// <summary>
    /// Turns the view blocker back to its downward pose below the body.
    /// </summary>
    public void ResetBlockFav()
    {
        blockFov.transform.eulerAngles = new Vector3(0, 0, 0);
        blockFov.transform.position = new Vector3(transform.position.x, transform.position.y - 0.45f , 0);
    }

    void OnTriggerEnter2D(Collider2D other)
    {
        // Set on every trigger; FixedUpdate acts on Pioche or Take only while ObjectTrig is set.
        trig = true;
        
        if (other.tag == "Clef")
        {
            other.gameObject.SetActive(false);

            // Fewer than two children means no icon yet. The first key gets an icon that bounces
            // to 225 and settles at 200; from the second key on, only the count grows and the
            // counter is shown.
            if (Inventaire.transform.childCount < 2)
            {
                InventaireCounter.SetActive(false);

                InventaireNbObject += 1;
            
                GameObject InventoryIcon = Instantiate(ClefPrefab, Inventaire.GetComponent<RectTransform>().anchoredPosition, Quaternion.identity);
                InventoryIcon.transform.SetParent(Inventaire.transform, false);
                InventoryIcon.transform.SetSiblingIndex(0);
                InventoryIcon.transform.localPosition = Vector3.zero;

                DOTween.Sequence()
                    .Append(InventoryIcon.transform.DOScale(new Vector3(225f,225f,225f), .1f))
                    .Append(InventoryIcon.transform.DOScale(new Vector3(200f,200f,200f), .05f));

                ObjectInInventory = InventoryIcon;
            }
            else
            {
                InventaireCounter.SetActive(true);
                InventaireNbObject += 1;
            }
        }

        if (other.tag == "Bois")
        {
            ObjectTrig = other.gameObject;
        }

        // For example, with ConditionPorte 2 and one key, the level is not marked complete, but
        // WaitLevelFinish still stops everything.
        if (other.tag == "Porte")
        {
            if (ConditionPorte <= InventaireNbObject)
            {
                FinalText.GetComponent<TextLettreFREN>().LevelComplete = true;
                OrdreMission.GetComponent<textExit>().LComplete = true;
                
                // Levels without a letter skip writing the end text directly; TextLettreFREN's
                // Update also picks it from LevelComplete.
                if (LettreBouton != null)
                {
                    if (PlayerPrefs.GetInt("Langage") == 0)
                    {
                        FinalText.GetComponent<TextLettreFREN>().TextDisplay.text =
                            FinalText.GetComponent<TextLettreFREN>().TexteFinLevelFR;
                    }
                    else
                    {
                        FinalText.GetComponent<TextLettreFREN>().TextDisplay.text =
                            FinalText.GetComponent<TextLettreFREN>().TexteEndLevelEN;
                    }
                }
            }
            StartCoroutine(WaitLevelFinish());
        }

        if (other.tag == "Mur Cassable")
        {
            ObjectTrig = other.gameObject;
        }
    }

    void OnTriggerExit2D(Collider2D other)
    {
        // Leaving the wall or bed to act on clears it, so a later pickaxe or wood card waits for
        // the next one touched.
        if (other.gameObject == ObjectTrig)
        {
            trig = false;
            ObjectTrig = null;
        }
    }

    void FixedUpdate()
    {
        if (trig && ObjectTrig != null)
        {
            // Breaking a wall uses whichever object was touched last with a Bois or Mur Cassable
            // tag, while it is still touched; with none, the card waits.
            if (PiocheActivate)
            {
                Debug.Log("EXPLOSE TA MERE");
                // Clearing the flag first means one pickaxe card breaks only one wall.
                PiocheActivate = false;
                ObjectTrig.SetActive(false);
                Instantiate(breakWall, ObjectTrig.transform.position, Quaternion.identity);
            }

            if (Take)
            {
                Take = false;
                // The broken bed takes the taken bed's place and is tracked in RemplaceObjet.
                GameObject brokenBed = Instantiate(LitCassé, ObjectTrig.transform.position, Quaternion.identity);
                RemplaceObjet.Add(brokenBed);
                ObjectTrig.SetActive(false);
                
                // Same inventory rule as keys, but the wood icon bounces to 2 and settles at 1.75.
                if (Inventaire.transform.childCount < 2)
                {
                    InventaireCounter.SetActive(false);

                    InventaireNbObject += 1;
            
                    GameObject InventoryIcon = Instantiate(BoisPrefab, Inventaire.GetComponent<RectTransform>().anchoredPosition, Quaternion.identity);
                    InventoryIcon.transform.SetParent(Inventaire.transform, false);
                    InventoryIcon.transform.SetSiblingIndex(0);
                    InventoryIcon.transform.localPosition = Vector3.zero;

                    DOTween.Sequence()
                        .Append(InventoryIcon.transform.DOScale(new Vector3(2f,2f,2f), .1f))
                        .Append(InventoryIcon.transform.DOScale(new Vector3(1.75f,1.75f,1.75f), .05f));

                    ObjectInInventory = InventoryIcon;
                }
                else
                {
                    InventaireCounter.SetActive(true);
                    InventaireNbObject += 1;
                }
            }
        }
    }

    /// <summary>
    /// Stops the player timeline and every soldier's timeline. Each entry in Movable must carry a
    /// PlayerController, and soldiers also need a SoldatOrdeMovement. After 0.1 s it freezes this
    /// body and opens the letter.
    /// </summary>
    IEnumerator WaitLevelFinish()
    {
        TimeLine.StopAllCoroutines();
        for (int i = 0; i < TimeLine.Movable.Count; i++)
        {
            if (TimeLine.Movable[i].GetComponent<PlayerController>().soldat)
            {
                TimeLine.Movable[i].GetComponent<SoldatOrdeMovement>().StopTimeLine();
            }
        }
        
        yield return new WaitForSeconds(.1f);
        HasDetected = true;
        
       if (LettreBouton != null)
       {
           LettreBouton.GetComponent<LettreBouton>().OnMouseDown();
       }
    }
}
