/*
 * Lets the player pick up, carry and drop this object. At start it adds a Rigidbody2D and looks up
 * the player's "PickupSocket" child. Entering the trigger while the player holds nothing marks the
 * object as pickable. E then asks the player to pick it up, or to drop it while it is held.
 * StartAttach parents the object to the socket and switches off gravity, and StopAttach reverses
 * both. A breakable object that touches the "Floor" trigger is replaced by shattered glass.
 */
using UnityEngine;

public class HoldableObject : MonoBehaviour
{
    private PlayerScript player;
    [SerializeField] private BoxCollider2D trigger;
    private Rigidbody2D rBody;
    private SpriteRenderer sprtRenderer;
    [SerializeField] private GameObject shatteredGlass;
    [SerializeField] private Collider2D collider;
    public bool beingHeld;
    private bool canInteract;
    [SerializeField] private bool isBreakable;
    Transform socket;

    void Start()
    {
        player = FindFirstObjectByType<PlayerScript>();
        // The body is added at runtime, so the object must not already have a Rigidbody2D, and
        // mass 3 is set here.
        rBody = gameObject.AddComponent<Rigidbody2D>();
        sprtRenderer = GetComponent<SpriteRenderer>();
        gameObject.layer = 10;
        // Transform.Find with a plain name searches only direct children, so "PickupSocket" must
        // sit directly under the player.
        socket = player.transform.Find("PickupSocket").transform;
        rBody.mass=3;
    }

    void Update()
    {
        if (beingHeld)
        {
            // Copies the socket position every frame while carried, on top of the parenting done
            // in StartAttach.
            transform.position = socket.position;
        }

        // The pick-up check is for an object that is not carried, so E with it in hand only drops it.
        if (Input.GetKeyDown(KeyCode.E) && canInteract && !beingHeld)
        {
           
            player.InteractE("pickUp", null);
            // Sets heldObject right after the pick-up request, before any attach.
            player.heldObject = gameObject;
        }
        if (Input.GetKeyDown(KeyCode.E) && beingHeld) 
        {
            player.InteractE("dropItem",this.gameObject);

        }
    }

    public void StartAttach()
    {
        transform.position = socket.position;
        transform.SetParent(socket.transform);
        // Zero gravity keeps the body from falling out of the socket while parented.
        rBody.gravityScale = 0;
        // Draws the carried object at order 5. It goes back to 3 on drop and to 2 while it lies in
        // a pass-through climbable.
        sprtRenderer.sortingOrder = 5;
        player.holdingObject = true;
        beingHeld = true;
        Debug.Log("attach object to socket");
    }
    public void StopAttach()
    {
        transform.parent = null;
        rBody.gravityScale = 1;
        player.holdingObject = false;
        // Restores the normal order 3 that StopAttach uses for a loose object.
        sprtRenderer.sortingOrder = 3;
        beingHeld = false;
        player.heldObject = null;
    }

    private void OnTriggerStay2D(Collider2D collision)
    {
        if(collision.GetComponent<Climbable>() != null && collision.GetComponent<Climbable>().alwaysTrigger == true && !beingHeld)
        {
            // Applies only to loose objects overlapping a climbable whose alwaysTrigger is set.
            sprtRenderer.sortingOrder=2;
        }
    }

    private void OnTriggerEnter2D(Collider2D collision)
    {
        // Entry is ignored while the player already holds something, so only one object is offered
        // at a time.
        if (collision.GetComponent<PlayerScript>() && !player.holdingObject)
        {
            player.canPickObject = true;
            player.currentInteraction = "pickUp";
             canInteract = true;
        }
        if (collision.tag == "Floor" && isBreakable == true)
        {
            // The shards appear at this object's x and the floor object's y, and then the object
            // is destroyed.
            Instantiate(shatteredGlass, new Vector3(transform.position.x, collision.transform.position.y,transform.position.z), Quaternion.identity);
            Destroy(gameObject);
        }
    }

    private void OnTriggerExit2D(Collider2D collision)
    {
        if (collision.GetComponent<PlayerScript>())
        {
            // Leaving clears canPickObject even if another holdable still overlaps the player.
            player.canPickObject = false;
            canInteract = false;
        }
    }

}
