/*
 * Lets the player enter an object, such as a hiding spot. Entering the trigger enables
 * interaction, and a Space-keyed object also disables jumping. Pressing usedKey hands the object
 * to player.InteractE. PlayerEntered auto-walks the player onto the object, sets the animTrigger
 * bool and hides the player. The PlayerEntered state then calls InsideObject to show the extra
 * sprite. Movement keys or Space call PlayerExited, which clears the bool. The PlayerExitDoor
 * state then shows the player and calls ExitAnimEnded.
 */
using System.Collections;
using UnityEngine;
using static UnityEngine.Rendering.DebugUI;

public class InteractableObject : MonoBehaviour 
{
    private BoxCollider2D trigger;
    [SerializeField] private GameObject additionalSprite;
    public string animTrigger;
    public KeyCode usedKey;

    KeyCode[] movementKeys;
    private PlayerScript player;
    private Animator animToPlay;
    private SpriteRenderer playerSprite;
    public bool AnimActive, canInteract, canMoveInsideObject;

    private void Start()
    {
        player = FindFirstObjectByType<PlayerScript>();
        playerSprite = player.GetComponent<SpriteRenderer>();
        animToPlay = GetComponent<Animator>();
        trigger = GetComponent<BoxCollider2D>();     
    }

    private void Update()
    {
       if(canMoveInsideObject == false)
       {
            // Without inside movement, A or D leave at any time, and Space leaves only while the
            // animation is active.
            if (Input.GetKeyDown(KeyCode.A) || Input.GetKeyDown(KeyCode.D) || (Input.GetKeyDown(KeyCode.Space) && AnimActive == true))
            {
                PlayerExited();
            }
       }
       // With inside movement allowed, only Space leaves, so A and D stay free for walking inside.
       if(Input.GetKeyDown(KeyCode.Space) && AnimActive == true && canMoveInsideObject == true)
       {
                PlayerExited();
       }



        if (Input.GetKeyDown(usedKey) && canInteract)
        {

            player.InteractE("interactObject",gameObject);
            Debug.Log("Interact with object pls???");
        }


    }

    private void OnTriggerEnter2D(Collider2D collision)
    {
        // Only the player entering enables interaction.
        if (!collision.GetComponent<PlayerScript>())
        {
            return;
        }
        canInteract = true;
        // Space is the interaction key here, so jumping is turned off to stop one press doing
        // both. Leaving the trigger turns it back on.
        if(usedKey == KeyCode.Space)
        {
            player.JumpEnabled(false);
        }

    }

    private void OnTriggerExit2D(Collider2D collision)
    {
        if (!collision.GetComponent<PlayerScript>())
        {
            return;
        }
        canInteract = false;
        if (usedKey == KeyCode.Space)
        {
            player.JumpEnabled(true);
        }
    }

    private void PlayerVisible()
    {
        if (player != null)
        {
            player.SpriteEnabled(true);
        }
    }

    public void PlayerEntered()
    {
        // Ignores repeat calls while the player is already inside, so only one walk coroutine
        // runs.
        if (AnimActive == false)
        {
            StartCoroutine(MovePlayer());
        }
    }

    public void InsideObject()
    {
        if (additionalSprite != null)
        {
            additionalSprite.SetActive(true); 
        }
    }

    public void PlayerExited()
    {
        AnimActive = false;
        
        // animToPlay is this object's own Animator, so this skips the parameter while the object
        // is inactive.
        if(animToPlay.gameObject.activeSelf)
        {
          animToPlay.SetBool(animTrigger, false);
        }
        if (additionalSprite != null)
        {
            additionalSprite.SetActive(false);
        }

    }
    private IEnumerator MovePlayer()
    {
        // Only the x gap counts, with a 0.1 tolerance. A player at x 2.95 and an object at x 3.0
        // give 0.05 and stop the walk.
        while (Vector3.Distance(player.transform.position, new Vector3(this.transform.position.x, player.transform.position.y, player.transform.position.z)) >= .1f)
        {
            player.AutoWalk(this.transform.position);
            yield return null;
        }
        // animTrigger is used as the name of a bool parameter, not a trigger.
        animToPlay.SetBool(animTrigger, true);
        AnimActive = true;

        if (player != null)
        {
            player.SpriteEnabled(false);
        }


        player.fakeInputLeftHold = false;
        player.fakeInputRightHold = false;

        yield return null;
    }

    public void ExitAnimEnded()
    {
        // Hands the object's own position to the player as the landing point.
        player.JumpAnimEnded(transform.position);
    }

}
