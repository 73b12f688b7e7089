/*
 * A draggable piece made of chips at relative points. Initialize spawns the chips under a spawn
 * spot; Grab makes the piece follow the pointer in Update; Release glides it back. Place raycasts
 * each chip onto Nodes, fills them, raises Events.PlaceFigure and destroys the figure. Place does
 * not call CanPlace itself.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Figure : MonoBehaviour {
    public Vector2[] points; // holds a relative position of all chips. Is used to target node and find free space.
    /// <summary>
    /// Parallel to points: chips[i] sits at local position points[i].
    /// </summary>
    private GameObject[] chips; // holds chips
    /// <summary>
    /// Local shift that centres the figure on its spot; it is also added to the pointer target
    /// while dragging.
    /// </summary>
    private Vector3 offset;
    private Transform spawnSpot; // starting position. Newly spawn figures are saved from misclicking (I hope)
    private Animator animator;
    private bool followInput;
    private float spawnScale = 1f;

    void Awake()
    {
        // While this is disabled, the point raycasts from chip positions cannot return the
        // figure's own collider.
        GetComponent<Collider2D>().enabled = false;
        animator = GetComponent<Animator>();
    }

    // functions for setup a figure on spawn
    public void Initialize(GameObject chip, Transform spawnSpot)
    {
        this.chips = new GameObject[points.Length];
        this.spawnSpot = spawnSpot;

        this.transform.parent = spawnSpot;
        spawnSpot.GetComponent<Spot>().currentlyHolding = this;

        for (int i = 0; i < points.Length; i++)
        {
            GameObject go = Instantiate(chip, Vector3.zero, Quaternion.identity);
            go.transform.parent = this.transform;
            go.transform.localPosition = points[i];
            chips[i] = go;
        }
        transform.localScale = new Vector3(spawnScale, spawnScale, 1);
        this.offset = Vector3.zero;
        this.offset.x -= points[points.Length - 1].x / 2 * spawnScale;
        this.transform.localPosition = this.offset;
    }

    /// <summary>
    /// Enlarges the figure to 1.31 and stops any BackToSpawnSpot glide. It then lifts the chips to
    /// sorting order 100 and turns on pointer following in Update.
    /// </summary>
    public void Grab()
    {
        transform.localScale = new Vector3(1.31f, 1.31f, 1f);
        StopAllCoroutines();
        SetOrderLayer(100);
        animator.SetTrigger("Grab");
        followInput = true;
    }

    /// <summary>
    /// Restores unit scale and starts gliding back to spawnSpot.position + offset; the sorting
    /// order stays at 100.
    /// </summary>
    public void Release()
    {
        transform.localScale = new Vector3(1, 1, 1);
        SetOrderLayer(100);
        animator.SetTrigger("Release");
        followInput = false;
        StartCoroutine(BackToSpawnSpot());
    }

    /// <summary>
    /// StopAllCoroutines halts any glide back, and chips are handed to nodes before the figure is
    /// destroyed. Only the first chip plays its AudioSource, so one sound plays per figure. Destroy
    /// takes effect at the end of the frame, after the triggers are set.
    /// </summary>
    public void Place()
    {
        // called when player release newly grabbed figure on the map
        StopAllCoroutines();
        PlaceChipsOnField();
        animator.SetTrigger("Place");
        for (int chipIndex = 0; chipIndex < chips.Length; chipIndex++)
        {
            var chip = chips[chipIndex];
            if (chipIndex == 0)
                chip.GetComponent<AudioSource>().Play();
            chip.GetComponent<Animator>().SetTrigger("Place");
            
        }
        transform.localScale = new Vector3(1, 1, 1);
        followInput = false;
        Destroy(this.gameObject);
    }

    /// <summary>
    /// For each chip whose point raycast hits a Node-tagged collider, fills that node and records
    /// the chip's world position. A chip that misses leaves a zero vector at its index, and the
    /// event is raised even if no chip hit.
    /// </summary>
    private void PlaceChipsOnField()
    {
        Vector2[] cords = new Vector2[chips.Length];
        // Ray shooting to determine any node under each chip
        for (int i = 0; i < chips.Length; i++)
        {
            GameObject p = chips[i];
            RaycastHit2D hit = Physics2D.Raycast(p.transform.position, Vector2.zero);
            // If node found - save it's position
            if (hit.collider != null && hit.collider.tag == "Node")
            {
                cords[i] = p.transform.position;
                hit.collider.GetComponent<Node>().Fill(p);
            }
        }
        Events.PlaceFigure(this, cords);
    }

    /// <summary>
    /// True only when every chip sits over a distinct empty Node. A chip off the field, over a
    /// non-empty node, or over a node already claimed by an earlier chip makes it false, and later
    /// chips cannot set it back to true.
    /// </summary>
    public bool CanPlace()
    {
        bool canPlace = true;
        // will be used to detect queried nodes and prevent multiply chips from filling the same node
        List<GameObject> fillNode = new List<GameObject>(); 
        foreach (GameObject chip in chips)
        {
            RaycastHit2D hit = Physics2D.Raycast(chip.transform.position, Vector2.zero);
            if (hit.collider != null && hit.collider.tag == "Node")
            {
                foreach(GameObject node in fillNode)
                {
                    if (node.GetInstanceID() == hit.collider.gameObject.GetInstanceID())
                        canPlace = false;
                }
                if (canPlace)
                {
                    if (hit.collider.GetComponent<Node>().state != NodeState.empty)
                        canPlace = false;
                    else
                        fillNode.Add(hit.collider.gameObject);
                }
            }
            else
            {
                canPlace = false;
            }
        }
        return canPlace;
    }

    /// <summary>
    /// Moves toward the target at 100 units per second, re-reading the target each frame.
    /// MoveTowards lands exactly on the target once it is within one step, so the loop ends.
    /// </summary>
    IEnumerator BackToSpawnSpot()
    {
        while (this.transform.position != spawnSpot.position + offset)
        {
            this.transform.position = Vector3.MoveTowards(this.transform.position, spawnSpot.position + offset, Time.deltaTime * 100);
            yield return null;
        }
    }

    /// <summary>
    /// While following, eases toward the pointer's world point plus offset, 1.5 units up, with z
    /// forced to 0. A factor of deltaTime * 20 closes about a third of the gap per frame at 60 fps.
    /// </summary>
    void Update()
    {
        if (followInput)
        {
            Vector3 v3 = Vector3.zero;
            v3 = Camera.main.ScreenToWorldPoint(Input.mousePosition) + offset + Vector3.up * 1.5f;
            v3.z = 0;
            transform.position = Vector3.Lerp(transform.position, v3, Time.deltaTime * 20);
        }
    }

    void SelfDestruct() {
        Destroy(gameObject);
    }

    private void SetOrderLayer(int layer)
    {
        foreach(GameObject chip in chips)
        {
            chip.GetComponent<SpriteRenderer>().sortingOrder = layer;
        }
    }
}
