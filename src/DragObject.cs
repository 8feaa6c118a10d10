/*
 * Lets a building block be dragged with the mouse during the build phase and placed on the grill.
 * Trigger callbacks keep dropable true only while the block overlaps the grill and no other block.
 * On release, a block that isn't dropable snaps back to its start, while a dropable one becomes a
 * solid physics body and gameplay turns true, which ends further dragging. During play, bullet
 * collisions count down hits and replace the block with its pieces prefab.
 */
using UnityEngine;
using UnityEngine.UI;

public class DragObject : MonoBehaviour
{

    public bool dragging;
    float distance;
    public bool dropable;
    Vector3 startPosition;
    public Rigidbody2D rigid;
    public Renderer render;
    public Collider2D myCollider;
    int cont;
    FortressBuildControl numObjs;
    public int type;
    Grill grill;
    public GameObject pieces;
    public int hits;
    public Panel panel;
    bool colissionBlock;
    public AudioClip soundfx;
    public AudioSource audioSource;

    public bool gameplay;
    Color mouseOverColor = Color.blue;
    Color originalColor = Color.yellow;
    // Use this for initialization
    void Start()
    {
        startPosition = transform.position;
        cont = 0;
        // One hit is enough: the first bullet brings hits to 0.
        hits = 1;

        numObjs = GameObject.Find("GameControl").GetComponent<FortressBuildControl>();
        grill = GameObject.Find("Grill").GetComponent<Grill>();

        gameplay = false;
    }
    void Awake()
    {

    }

    void OnMouseEnter()
    {

    }

    void OnMouseExit()
    {

    }

    void onMouseMove()
    {

    }

    void OnMouseDown()
    {
        if (!gameplay)
        {
            dragging = true;
            // Update uses this value to place the block at the same distance along the mouse ray.
            distance = Vector3.Distance(transform.position, Camera.main.transform.position);
            render.sortingLayerName = "Selected";
            print("lo agarras");
        }
    }

    void OnMouseUp()
    {
        if (!gameplay)
        {
            print("lo soltaste");
            dragging = false;
            render.material.color = Color.white;
            render.sortingLayerName = "Material";

            // Dropping outside the grill or onto another block returns it to the position recorded
            // in Start.
            if (!dropable)
                transform.position = startPosition;
            else
            {
                rigid.freezeRotation = false;
                myCollider.isTrigger = false;
                gameplay = true;
            }
        }
    }

    void Update()
    {
        if (dragging)
        {
            Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
            Vector3 worldPos = ray.GetPoint(distance);
            transform.position = worldPos;
            // The block is a trigger while dragged, so overlaps report through the trigger
            // callbacks instead of pushing other bodies.
            myCollider.isTrigger = true;
        }
    }

    void FixedUpdate()
    {

        if (dropable)
        {
            rigid.gravityScale = 1.0f;
            rigid.isKinematic = false;
            render.material.color = Color.white;


        }
        else if (!dropable && dragging)
        {
            // While an invalid spot is under it, the block is held weightless and kinematic and
            // shown with a reddish tint.
            rigid.gravityScale = 0.0f;
            rigid.isKinematic = true;
            render.material.color = new Color(0.984f, 0.576f, 0.576f);

        }

    }

    void OnTriggerStay2D(Collider2D other)
    {
        // A block still overlapped sets the flag again after another one's exit cleared it.
        if (other.tag == "block")
        {
            colissionBlock = true;
            dropable = false;
        }
        if (other.tag == "grill")
        {
            dropable = true;
            if (colissionBlock)
                dropable = false;
        }
    }
    void OnCollisionEnter2D(Collision2D coll)
    {
        if (coll.gameObject.tag == "bullet")
        {
            hits--;


            if (hits == 0)
            {
                Destroy(gameObject);
                // This still works after Destroy because Unity defers destruction to the end of
                // the frame, so the position can still be read.
                Instantiate(pieces, transform.position, transform.rotation);
            }
        }

    }

    void OnTriggerEnter2D(Collider2D other)
    {
        if (other.tag == "block")
        {
            colissionBlock = true;

        }
    }

    void OnTriggerExit2D(Collider2D other)
    {
        // Any collider leaving, block or grill, clears both flags; OnTriggerStay2D rebuilds them
        // from whatever still overlaps.
        dropable = false;
        colissionBlock = false;
    }

}
