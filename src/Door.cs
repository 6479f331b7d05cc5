/*
 * Runs a door that moves the player to a linked exit door. While the player stands in its trigger,
 * the door records the facing and enables entry. Each frame it feeds the player's distance to the
 * animator. Pressing E hands the door to player.InteractE. PlayerEntered auto-walks the player to
 * the door and then fires animTrigger. When the MoveRoom state exits it calls AnimEnded, which
 * teleports the player to exitPoint and triggers "ExitDoor" on that door's own animator.
 */
using System.Collections;
using UnityEngine;

public class Door : MonoBehaviour
{
    public GameObject exitPoint;
    private PlayerScript player;
    public Animator animToPlay;
    public bool shouldMovePlayer;
    public string animTrigger;
    public bool canEnter;
    private SpriteRenderer doorSprite;
    public Vector3 AnimStartPos = new Vector3(5.13f, 0, 0);


    void Start()
    {
        // Reads the renderer from the exit point, not from this door.
        doorSprite = exitPoint.GetComponent<SpriteRenderer>();
        player = FindFirstObjectByType<PlayerScript>();
    }


    void Update()
    {
        if (canEnter)
        {
            // The distance is measured and sent only while the player is inside the trigger.
            float playerDistance = Vector3.Distance(this.transform.position, player.transform.position);
            animToPlay.SetFloat("DistanceFromDoor",playerDistance);
        }


        if (Input.GetKeyDown(KeyCode.E) && canEnter)
        {
            player.InteractE("interactDoor", this.gameObject);
        }

    }
    public void AnimEnded()
    {
        // Takes the exit point's x and y but keeps the player's own z.
        Vector3 movePlayer = new Vector3(exitPoint.transform.position.x, exitPoint.transform.position.y, player.transform.position.z);
        player.MovePlayerPos(movePlayer);
        // exitPoint must carry a Door component, or this call throws.
        exitPoint.GetComponent<Door>().PlayerExit();

    }
    
    public void ChangeLocation()
    {
        
    }

    public void PlayerExit() 
    {
        animToPlay.SetTrigger("ExitDoor");
    }

    public void PlayerEntered()
    {
        StartCoroutine(MovePlayer());
    }

    private void OnTriggerStay2D(Collider2D collision)
    {
        if(collision.GetComponent<PlayerScript>())
        {
            animToPlay.SetBool("FacingRight", player.facingRight);
            canEnter = true;
        }
    }
    /// <summary>
    /// Any collider leaving the trigger clears canEnter, not only the player.
    /// </summary>
    private void OnTriggerExit2D(Collider2D collision)
    {
        canEnter = false;
    }

    private void OnDrawGizmos()
    {
        Gizmos.color = Color.blue;
        Gizmos.DrawLine(transform.position, transform.position + Vector3.up);
    }

    private IEnumerator MovePlayer()
    {
        // Only the x gap counts, because y and z are copied from the player. A player at x 4.8 and
        // a door at x 5.0 give 0.2, which ends the walk.
        while (Vector3.Distance(player.transform.position, new Vector3(this.transform.position.x, player.transform.position.y, player.transform.position.z)) >= .3f)
        {
            player.AutoWalk(this.transform.position);
            yield return null;
        }
        animToPlay.SetTrigger(animTrigger);

        // Clears the fake held-direction flags once the walk is over.
        player.fakeInputLeftHold = false;
        player.fakeInputRightHold = false;

        yield return new WaitForSeconds(0.1f);
        yield return null;
    }
}
