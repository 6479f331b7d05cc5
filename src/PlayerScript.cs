/*
 * Controls a 2D player character. Update reads keys for walking, sprinting, sounds, slapping,
 * jumping and the menu, and FixedUpdate sets grounded and an idle counter. Probe raycasts and
 * trigger callbacks pick a jump type string and a target collider. Update hands these to
 * ObjectJump, which fires the matching animator trigger. JumpAnimStarted and JumpAnimEnded then
 * move the player, restore input and swap the platform references. Public methods such as
 * EnableInput, AutoWalk, InteractE and PushObject let other code steer it.
 */
using UnityEngine;

public class PlayerScript : MonoBehaviour
{
    #region Variables
    #region RigidbodyOwnedVariables
    private Rigidbody2D rBody;
    private Animator animator;
    private Door door;
    /// <summary>
    /// Collider the next object jump targets; raycasts and the Climbable trigger set it, and
    /// ObjectJump copies it into currentPlatform.
    /// </summary>
    public Collider2D hitPlatform;
    /// <summary>
    /// Platform the player stands on or is jumping to; JumpAnimEnded treats null or a Floor tag as
    /// the floor.
    /// </summary>
    public Collider2D currentPlatform;
    /// <summary>
    /// Platform left by the current jump, saved by ObjectJump only when currentPlatform was set;
    /// EnteredFloor clears it.
    /// </summary>
    public Collider2D lastPlatform;
    public Transform cameraTarget;
    public Transform objectSocket; // The socket, or position in front of the player, where objects are moved to when picked up
    public GameObject heldObject;
    private CatSounds catSounds;
    public InteractableObject interactable;
    private SpriteRenderer sprite;
    private CollisionManager manager;
    private Menu menu;

    /// <summary>
    /// Both speeds are written straight into velocityX, so they act as horizontal velocities; jump
    /// is written straight into velocityY.
    /// </summary>
    [SerializeField] private int sprintSpeed;
    [SerializeField] private int walkSpeed;
    [SerializeField] private int jump;

    /// <summary>
    /// Mask for the forward probe rays in GroundedRaycast and JumpOverRaycast; jumpableSurfaces
    /// serves the FixedUpdate ground check and the jump-down probes.
    /// </summary>
    public LayerMask climbableSurfaces;
    public LayerMask jumpableSurfaces;
    public LayerMask pushableObjects;

    /// <summary>
    /// Only the movement, sound and slap block of Update checks this; jumping, looking down,
    /// raycasts and Escape run regardless.
    /// </summary>
    public bool inputEnabled = true;
    public bool facingRight;
    public bool jumpAnimOngoing;
    /// <summary>
    /// While true, WalkRight and WalkLeft skip starting a turn but still move the player.
    /// </summary>
    public bool turning;
    /// <summary>
    /// Set false while inside an alwaysTrigger Climbable; this blocks the plain Jump and stops the
    /// probe rays from choosing a jump.
    /// </summary>
    private bool canJump = true;
    /// <summary>
    /// Recomputed by GroundedRaycast each frame it runs; Update then uses it to pick ObjectJump
    /// over Jump.
    /// </summary>
    public bool platformAvailable;
    private bool walkingRight;
    private bool walkingLeft;
    private bool sprinting;
    public bool canPickObject;
    public bool holdingObject;

    // Raycast variables
    private Vector3 rayHigh = new Vector3(5f, 6.4f, 0f);
    /// <summary>
    /// Offsets from the player's position where the downward probe rays start. x is mirrored when
    /// facing left, and JumpDownRaycast also negates y to probe below.
    /// </summary>
    private Vector3 rayLow = new Vector3(3.1f, 4f, 0f);
    private Vector3 rayMid = new Vector3(5f, 2.5f, 0f);


    /// <summary>
    /// Update sets this after the walk calls, so a walk uses the previous frame's speed, which is 0
    /// on the very first frame.
    /// </summary>
    private int speed;
    /// <summary>
    /// Jump type that ObjectJump switches on. An empty string means no target, and a frame with no
    /// probe hit keeps the last value.
    /// </summary>
    private string jumpSwitch;
    /// <summary>
    /// Counts FixedUpdate steps with no key held; the animator receives it as TimeIdle.
    /// </summary>
    private int timeResting;
    private bool grounded;
    public bool onPlatform;
    private bool canEnterDoor;
    private bool jumpOverRay; // Used in ObjectJump SwitchCase
    private bool jumpDownRay; // Used in JumpDownRaycast
    private bool interactObject;

    /// <summary>
    /// AutoWalk sets these. Update treats each like a held key and skips the opposite-direction
    /// check for it.
    /// </summary>
    public bool fakeInputRightHold = false;
    public bool fakeInputLeftHold = false;
    public bool autowalk;

    public string currentInteraction;

    private bool isOnFloor;
    #endregion
    #endregion

    #region OwnLoopMechanics

    /// <summary>
    /// Caches components on this object and takes the first CollisionManager and Menu found in the
    /// scene; Update and the raycasts use all of them.
    /// </summary>
    void Start()
    {
        rBody = GetComponent<Rigidbody2D>();
        animator = GetComponent<Animator>();
        catSounds = GetComponent<CatSounds>();
        sprite = GetComponent<SpriteRenderer>();
        manager = FindFirstObjectByType<CollisionManager>();
        menu = FindFirstObjectByType<Menu>();
    }

    void Update()
    {
            if (inputEnabled)
            {
                #region MovementBehavior

                // Reads as (a held and not walking right) or fake hold. walkingRight stays true
                // until d is released, so pressing a while holding d keeps walking right.
                if (Input.GetKey("a") && !walkingRight || fakeInputLeftHold)
                {
                    WalkLeft(-speed);
                }

                if (!Input.GetKey("a"))
                {
                    walkingLeft = false;
                }

                if (Input.GetKey("d") && !walkingLeft || fakeInputRightHold)
                {
                    WalkRight(speed);
                }

                if (!Input.GetKey("d"))
                {
                    walkingRight = false;
                }

                // Sprint needs horizontal speed already above zero, so Shift at a standstill keeps
                // walking speed.
                if (Input.GetKey(KeyCode.LeftShift) && Mathf.Abs(rBody.velocityX) > 0)
                {
                    speed = sprintSpeed;
                    animator.SetBool("IsSprinting", true);
                    sprinting = true;
                }
                else
                {
                    speed = walkSpeed;
                    animator.SetBool("IsSprinting", false);
                    sprinting = false;
                }

                // The 0.1 margin lets IsMoving clear once velocity has nearly stopped, not only at
                // exactly zero.
                if (!walkingLeft && !walkingRight && Mathf.Abs(rBody.velocityX) <= 0.1f)
                {
                    animator.SetBool("IsMoving", false);
                }
                #endregion

                #region Sounds

                // E plays the sound only when no interactable or door trigger is overlapping.
                if (Input.GetKeyDown(KeyCode.E) && !interactObject && !canEnterDoor)
                {
                    catSounds.Mrow();
                }

                if (Input.GetKeyDown(KeyCode.Q))
                {
                    catSounds.Meow();
                }
                #endregion

                #region Animations
                // Slap animation
                if (Input.GetKeyDown(KeyCode.Mouse0))
                {
                    animator.SetTrigger("Slap");
                }
                #endregion

                // end inputEnabled;
            }
        #region Behavior

        #region Jump

        // With grounded true, canJump and no platform give a plain Jump, and a platform while not
        // sprinting gives ObjectJump. No platform with canJump false, or a platform while
        // sprinting, does nothing.
        if (Input.GetKeyDown("space") && grounded)
        {
            if (canJump && !platformAvailable)
            {
                Jump(jump);
            }
            else
            {
                if (platformAvailable && !sprinting)
                {
                    ObjectJump(jumpSwitch);
                    // The animation moves the player, so input and horizontal velocity stop here;
                    // JumpAnimEnded turns input back on.
                    EnableInput(false);
                    rBody.velocityX = 0;
                }
            }
        }
        #endregion

        #region JumpDown

        if (Input.GetKey("s"))
        {
            // Probing below runs only while standing on a platform and outside a jump animation.
            if(onPlatform && !jumpAnimOngoing)
            {
                animator.SetBool("LookingDown", true);
                JumpDownRaycast();
            }
        }
        else
        {
            animator.SetBool("LookingDown", false);
        }
        #endregion

        #region Raycasts
        // Probes pause during a jump animation, which freezes jumpSwitch and hitPlatform.
        // JumpOverRaycast runs first, so a GroundedRaycast hit overwrites its KanopeToTable.
        if (onPlatform && !jumpAnimOngoing)
        {
            JumpOverRaycast();
            GroundedRaycast();
        } else if (!jumpAnimOngoing)
        {
            GroundedRaycast();
        }
        #endregion

        #region UI

        // Open pause or map menu
        if(Input.GetKeyDown(KeyCode.Escape))
        {
            // Escape opens the menu even while input is disabled.
            menu.CalledMenu();
        }
        #endregion

        #endregion

    }
    #endregion

    #region BehaviorMechanics

    #region EKeyCaller

    /// <summary>
    /// Dispatches on interactionName, and an unknown name only logs. interactDoor and
    /// interactObject need that component on objectToInteract, and dropItem needs a heldObject with
    /// a HoldableObject.
    /// </summary>
    public void InteractE(string interactionName, GameObject objectToInteract)
    {
        switch(interactionName)
        {
            case "interactDoor":
                objectToInteract.GetComponent<Door>().PlayerEntered();
                break;
            case "pickUp":
                // Picking up only starts the PickUp animation; TakeObject attaches the object when
                // that state exits. pickUp and dropItem are both ignored while a door trigger
                // overlaps.
                if (!canEnterDoor)
                {
                    animator.SetTrigger("PickUp");
                }
                    
                
                break;
            case "interactObject":
                objectToInteract.GetComponent<InteractableObject>().PlayerEntered();
                break;
            case "dropItem":
                if (!canEnterDoor)
                {
                    heldObject.GetComponent<HoldableObject>().StopAttach();
                }
                    
                break;
        }
        Debug.Log("do interaction" + interactionName);
    }

    #endregion

    #region ObjectJump

    /// <summary>
    /// Sets jumpAnimOngoing at once so Update stops probing, then fires the animator trigger named
    /// by jumpType. An unmatched type fires nothing but still moves hitPlatform into
    /// currentPlatform.
    /// </summary>
    private void ObjectJump(string jumpType)
    {
        jumpAnimOngoing = true;

        // Jumping from the floor keeps lastPlatform unchanged, and EnteredFloor has already set it
        // to null.
        if (currentPlatform != null)
        {
            lastPlatform = currentPlatform;
        }

        switch (jumpType)
        {
            case "FloorToKanope": // Jump on platform from floor   
                animator.SetTrigger("FloorToKanope");
                break;
            case "FloorToTable": // Jump on platform from floor
                animator.SetTrigger("FloorToTable");
                break;
            case "KanopeToTable": // Jump on platform from 1st platform
                animator.SetTrigger("KanopeToTable");
                break;
            case "JumpDownKanope": // Drop down from Kanope
                animator.SetTrigger("JumpDownKanope");
                break;
            case "JumpDownTable": // Drop down from table
                animator.SetTrigger("JumpDownTable");
                break;
            case "JumpInObject": // Jump into object
                animator.SetTrigger("JumpInObject");
                break;
            case "JumpOutObject": // Jump out of object
                animator.SetTrigger("JumpOutObject");
                break;
        }

        currentPlatform = hitPlatform;
    }
    #endregion

    #region PlatformMovementClamp

    /// <summary>
    /// Keeps the player inside the platform's x bounds, inset by a third of the capsule width on
    /// each side. Example: bounds 0 to 10 with capsule width 1.5 clamp x to 0.5 to 9.5. Needs a
    /// CapsuleCollider2D on this object.
    /// </summary>
    public void ClampMovement(Collider2D platform)
    {
        Vector3 newPos = rBody.position;

        float leftClamp = platform.bounds.min.x + GetComponent<CapsuleCollider2D>().size.x/3;
        float rightClamp = platform.bounds.max.x - GetComponent<CapsuleCollider2D>().size.x/3;

        newPos.x = Mathf.Clamp(newPos.x, leftClamp, rightClamp);

        rBody.position = newPos;
    }
    #endregion

    #region Jump

    /// <summary>
    /// Replaces the vertical velocity rather than adding to it, so every jump starts at the same
    /// upward speed.
    /// </summary>
    private void Jump(int jumpVelocity)
    {
        rBody.velocityY = jumpVelocity;
        animator.SetTrigger("Jump");
    }
    #endregion

    #region JumpAnimMarkers
    public void JumpAnimStarted()
    {
        if (lastPlatform !=null)
        {
            // lastPlatform must carry a Climbable.
            lastPlatform.GetComponent<Climbable>().DisableAdditionalSprite();
        }
        jumpAnimOngoing = true;

    }

    /// <summary>
    /// Finishes a jump. It snaps to endPosWS, moves the camera target 2 units above, ends the jump
    /// and restores input. JumpedOff must run before EnteredFloor clears lastPlatform. After a
    /// floor landing currentPlatform is null, so JumpOn is skipped.
    /// </summary>
    public void JumpAnimEnded(Vector3 endPosWS)
    {
        gameObject.transform.position = endPosWS;
        MoveCameraTarget(gameObject.transform.position + new Vector3(0f, 2f,0f));
        jumpAnimOngoing = false;

        EnableInput(true);

        if (lastPlatform != null)
        {
            // JumpedOff runs only when the old platform still marks the player as on it and
            // onPlatform is still true.
            if (lastPlatform.GetComponent<Climbable>().playerOnPlatform)
            {
                if (onPlatform)
                {
                    lastPlatform.GetComponent<Climbable>().JumpedOff();
                }
                Debug.Log("On platform: " + onPlatform);
            }
        }

        // A null currentPlatform is the floor.
        if (currentPlatform == null || currentPlatform.tag == "Floor")
        {
            EnteredFloor();
        }
        else
        {
            // On a platform the player takes the platform's z, the counterpart of EnteredFloor's
            // fixed floor depth.
            gameObject.transform.position = new Vector3(gameObject.transform.position.x, gameObject.transform.position.y, currentPlatform.transform.position.z);
        }

        Climbable currentClimbable = currentPlatform != null ? currentPlatform.GetComponent<Climbable>() : null;
        if (currentClimbable != null && currentClimbable.playerOnPlatform == false)
        {
            currentClimbable.JumpOn();
        }
    }

    /// <summary>
    /// Resets every platform reference and the jump-over and jump-down flags, and puts the player
    /// at the fixed floor depth.
    /// </summary>
    public void EnteredFloor()
    {
        gameObject.transform.position = new Vector3(gameObject.transform.position.x, gameObject.transform.position.y, -0.6f);
        hitPlatform = null;
        currentPlatform = null;
        lastPlatform = null;
        onPlatform = false;
        Debug.Log("player entered floor");
        manager.ClearColliders();
        jumpOverRay = false;
        jumpDownRay = false;
    }
    #endregion

    #region WalkingEvent

    /// <summary>
    /// A press while facing left disables input and fires TurnRight once, and facingRight flips at
    /// once so later frames skip it. Input stays off until EnableInput(true) is called, but
    /// velocity is still set this frame.
    /// </summary>
    private void WalkRight(int speed)
    {
        if (!facingRight)
        {
            if (!turning)
            {
                EnableInput(false);
                animator.SetTrigger("TurnRight");
                facingRight = true;
            }
        }
        walkingRight = true;

        rBody.velocityX = speed;
        animator.SetBool("FacingRight", true);
        animator.SetBool("IsMoving", true);
    }

    /// <summary>
    /// Mirror of WalkRight; Update passes a negative speed, so velocityX becomes negative.
    /// </summary>
    private void WalkLeft(int speed)
    {
        if (facingRight)
        {
            if (!turning)
            {
                EnableInput(false);
                animator.SetTrigger("TurnLeft");
                facingRight = false;
            }
        }
        walkingLeft = true;

        rBody.velocityX = speed;
        animator.SetBool("FacingRight", false);
        animator.SetBool("IsMoving", true);
    }
    #endregion

    #region AutoWalk

    /// <summary>
    /// Holds a fake key toward movePos, and an equal x holds neither. Nothing here releases the
    /// hold or checks for arrival.
    /// </summary>
    public void AutoWalk(Vector3 movePos)
    {
        autowalk = true;
        
        if (movePos.x > gameObject.transform.position.x)
        {
            fakeInputRightHold = true;
        }
        else if(movePos.x < gameObject.transform.position.x)
        {
            fakeInputLeftHold = true;
        }
    }
    #endregion

    #region FixedUpdate
    /// <summary>
    /// Ground check: a 1 unit ray down from the pivot against jumpableSurfaces, where trigger
    /// colliders do not count. Update's jump and JumpDownRaycast read grounded.
    /// </summary>
    void FixedUpdate()
    {
        #region IdleAnimationTimer
        RaycastHit2D floorHit = Physics2D.Raycast(transform.position, -Vector2.up, 1f, jumpableSurfaces.value);
        if (floorHit.collider != null && !floorHit.collider.isTrigger)
        {
            grounded = true;
            animator.SetBool("IsGrounded", true);
        }
        else
        {
            grounded = false;
            animator.SetBool("IsGrounded", false);
        }

        // The counter grows only with no key held, the sprite shown and nothing held. At Unity's
        // default 0.02 s step, 100 steps is about 2 s.
        if (!Input.anyKey && GetComponent<SpriteRenderer>().enabled == true && !holdingObject)
        {
            timeResting++;
            animator.SetInteger("TimeIdle", timeResting);

        }
        else
        {
            timeResting = 0;
            animator.SetInteger("TimeIdle", timeResting);
        }
        #endregion
    }
    #endregion

    #region Triggers
    /// <summary>
    /// Runs each physics step for each overlapping trigger. A door sets the interaction name, and
    /// an alwaysTrigger Climbable chooses jumping in or out by its playerOnPlatform.
    /// </summary>
    private void OnTriggerStay2D(Collider2D collision)
    {
        // Check for objects to enter
        if (collision.GetComponent<Door>())
        {
            canEnterDoor = true;
            currentInteraction = "interactDoor";
        }
        if (collision.GetComponent<InteractableObject>())
        {
            interactObject = true;
        }

        // Jump in or out of platform
        #region PlatformJump
        if (collision.GetComponent<Climbable>() != null && collision.GetComponent<Climbable>().alwaysTrigger)
        {
            // With canJump false, the probe rays leave jumpSwitch alone, so JumpInObject or
            // JumpOutObject stays set. ObjectJump still needs platformAvailable from
            // GroundedRaycast.
            canJump = false;
            hitPlatform = collision;

            if (!collision.GetComponent<Climbable>().playerOnPlatform)
            {
                jumpSwitch = "JumpInObject";
            }
            else if (collision.GetComponent<Climbable>().playerOnPlatform)
            {
                jumpSwitch = "JumpOutObject";
            }
        }
        #endregion
    }

    private void OnTriggerExit2D(Collider2D collision)
    {
        // door is overwritten with whatever Door the exiting collider has, or null if none.
        door = collision.GetComponent<Door>();
        if (door != null)
        {
            canEnterDoor = false;
            door.canEnter = false;
        }

        // Jump in or out of platform is disabled when far outside collider
        #region PlatformJump
        if (collision.GetComponent<Climbable>() != null && collision.GetComponent<Climbable>().alwaysTrigger)
        {
            // Leaving the Climbable trigger restores plain jumps and probe-chosen jumps.
            canJump = true;
        }
        #endregion

        if (collision.GetComponent<InteractableObject>())
        {
            interactObject = false;
        }
    }
    #endregion

    #region 

    public void SpriteEnabled(bool enabledBool)
    {
        // Hiding the sprite also pauses the idle counter in FixedUpdate.
        sprite.enabled = enabledBool;
    }

    #endregion

    #region Raycasts
    /// <summary>
    /// Casts two 1 unit rays down against climbableSurfaces from offsets ahead of the player. The
    /// high ray is checked second, so its FloorToTable overwrites the low ray's FloorToKanope when
    /// both hit a Climbable.
    /// </summary>
    private void GroundedRaycast()
    {
        /* Cast ray from Player target upwards towards platform with LayerMask "Platforms"
        * Set next platform to jump to if detected
        * Set jumpSwitch Case for matching animation
        * Set hitPlatform to collider to jump to */

        #region RayFlip
        Vector3 tempRayLow = rayLow;
        if (!facingRight)
        {
            // Facing left mirrors x: rayLow (3.1, 4) becomes (-3.1, 4).
            tempRayLow = new Vector3(-rayLow.x, rayLow.y, rayLow.z);
        }
        #endregion

        RaycastHit2D groundedPlatform = Physics2D.Raycast(transform.position + tempRayLow, -Vector2.up, 1f, climbableSurfaces.value);

        if (groundedPlatform.collider != null && !Input.GetKey("s") && canJump)
        {
            if (groundedPlatform.collider.GetComponent<Climbable>() != null)
            {
                jumpSwitch = "FloorToKanope";
                hitPlatform = groundedPlatform.collider;
            } else if (groundedPlatform.collider.tag == "Floor")
            {
                // A Floor hit clears the jump type and turns every collider the manager lists into
                // a trigger.
                jumpSwitch = "";

                foreach (Collider2D collider in manager.gameColliders)
                {
                    collider.isTrigger = true; // Triggers platform eligable to walk in to.
                }
            }
        }

        #region RayFlip
        Vector3 tempRayHigh = rayHigh;
        if (!facingRight)
        {
            tempRayHigh = new Vector3(-rayHigh.x, rayHigh.y, rayHigh.z);
        }
        #endregion

        RaycastHit2D groundedPlatform1 = Physics2D.Raycast(transform.position + tempRayHigh, -Vector2.up, 1f, climbableSurfaces.value);

        if (groundedPlatform1.collider != null && !Input.GetKey("s") && canJump)
        {
            if (groundedPlatform1.collider.GetComponent<Climbable>() != null)
            {
                jumpSwitch = "FloorToTable";
                hitPlatform = groundedPlatform1.collider;
            }
            else if (groundedPlatform1.collider.tag == "Floor")
            {
                jumpSwitch = "";

                foreach (Collider2D collider in manager.gameColliders)
                {
                    collider.isTrigger = true; // Triggers platform eligable to walk in to.
                }
            }
        }

        // jumpOverRay and jumpDownRay may come from earlier frames. jumpOverRay only refreshes on a
        // platform, jumpDownRay only while s is held, and both clear in EnteredFloor. A Floor hit
        // leaves no jump type, so it is no platform to jump to.
        if ((groundedPlatform.collider != null || groundedPlatform1.collider != null || jumpOverRay || jumpDownRay) && !string.IsNullOrEmpty(jumpSwitch))
        {
            platformAvailable = true;
        }
        else
        {
            platformAvailable = false;
        }
    }

    /// <summary>
    /// Runs only on a platform. Any hit from the mid ray sets KanopeToTable, but hitPlatform
    /// changes only when the hit has a Climbable. jumpOverRay records any hit, whatever s and
    /// canJump are.
    /// </summary>
    private void JumpOverRaycast()
    {
        #region RayFlip
        Vector3 tempRayMid = rayMid;
        if (!facingRight)
        {
            tempRayMid = new Vector3(-rayMid.x, rayMid.y, rayMid.z);
        }
        #endregion


        RaycastHit2D jumpOverPlatform = Physics2D.Raycast(transform.position + tempRayMid, -Vector2.up, 1f, climbableSurfaces.value);

        if (jumpOverPlatform.collider != null && !Input.GetKey("s") && canJump)
        {
            jumpSwitch = "KanopeToTable";
            if (jumpOverPlatform.collider.GetComponent<Climbable>())
            {
                hitPlatform = jumpOverPlatform.collider;
            }
        }

        if (jumpOverPlatform.collider != null)
        {
            jumpOverRay = true;
        }
        else
        {
            jumpOverRay = false;
        }
    }

    /// <summary>
    /// The negated y starts the rays below the player, low at (±3.1, -4) and high at (±5, -6.4),
    /// each cast 1 unit down against jumpableSurfaces.
    /// </summary>
    private void JumpDownRaycast()
    {
        // Only check for jumpable platforms if standing on one
        #region Raycasts

        #region RayFlip
        Vector3 tempRayLow = rayLow;
        if (facingRight)
        {
            tempRayLow = new Vector3(rayLow.x, -rayLow.y, rayLow.z);
        }
        else
        {
            tempRayLow = new Vector3(-rayLow.x, -rayLow.y, rayLow.z);
        }
        #endregion

        RaycastHit2D checkJumpDown = Physics2D.Raycast(transform.position + tempRayLow, -Vector2.up, 1f, jumpableSurfaces.value);

        if (checkJumpDown.collider != null)
        {
            jumpSwitch = "JumpDownKanope";
            hitPlatform = checkJumpDown.collider;
        }

        #region RayFlip
        Vector3 tempRayHigh = rayHigh;
        if (facingRight)
        {
            tempRayHigh = new Vector3(rayHigh.x, -rayHigh.y, rayHigh.z);
        }
        else
        {
            tempRayHigh = new Vector3(-rayHigh.x, -rayHigh.y, rayHigh.z);
        }
        #endregion

        RaycastHit2D checkJumpDown2 = Physics2D.Raycast(transform.position +  tempRayHigh, -Vector2.up, 1f, jumpableSurfaces.value);

        // The high ray counts only when the low ray missed and the player is grounded, so the
        // nearer drop wins.
        if (checkJumpDown2.collider != null && checkJumpDown.collider == null)
        {
            if (grounded)
            { 
                jumpSwitch = "JumpDownTable";
                hitPlatform = checkJumpDown2.collider;
            }
        }

        // jumpDownRay records either hit for GroundedRaycast's platformAvailable check.
        if (checkJumpDown2.collider != null || checkJumpDown.collider != null)
        {
            jumpDownRay = true;
        }
        else
        {
            jumpDownRay = false;
        }
        #endregion
    }
    #endregion

    #region Movables
    /// <summary>
    /// Casts 2.5 units left and right from 0.2 above the pivot against pushableObjects, and shoves
    /// only the object on the facing side at 6 units per second. The hit object needs a
    /// Rigidbody2D; Slap calls this on each animator update.
    /// </summary>
    public void PushObject()
    {
        RaycastHit2D forwardHit = Physics2D.Raycast(transform.position + new Vector3(0,0.2f,0), Vector2.right, 2.5f, pushableObjects.value);
        RaycastHit2D behindHit = Physics2D.Raycast(transform.position + new Vector3(0, 0.2f, 0), Vector2.left, 2.5f, pushableObjects.value);

        if (facingRight && forwardHit.collider != null)
        {
            forwardHit.collider.GetComponent<Rigidbody2D>().velocityX = 6;
        }
        else if (!facingRight && behindHit.collider != null)
        {
            behindHit.collider.GetComponent<Rigidbody2D>().velocityX = -6;
        }
    }
    #endregion

    #region DoorEntrance

    /// <summary>
    /// These set the transform directly, not through the rigidbody.
    /// </summary>
    public void SetDoorExitPos(Vector3 exitPos)
    {
        transform.position = exitPos;
    }

    public void MoveCameraTarget(Vector3 targetPos)
    {
        cameraTarget.position = targetPos;
    }

    public void MovePlayerPos(Vector3 targetPos)
    {
        transform.position = targetPos;
    }
    #endregion

    #endregion

    #region Events

    /// <summary>
    /// Gates only the input block of Update. WalkRight, WalkLeft, the jump branch, JumpAnimEnded
    /// and StandStill also call this.
    /// </summary>
    public void EnableInput(bool enabled)
    {
        inputEnabled = enabled;
    }

    /// <summary>
    /// OnTriggerStay2D and OnTriggerExit2D also overwrite canJump around alwaysTrigger Climbables.
    /// </summary>
    public void JumpEnabled(bool enabled)
    {
        canJump = enabled;
    }
    #endregion

    #region Gizmos

    /// <summary>
    /// Editor guides: cyan lines reach 3.5 units to each side (1 from Vector3.left or right plus
    /// 2.5). The other pairs mark the heights of the mid, low and high probe offsets as short
    /// horizontal segments rather than as the downward rays.
    /// </summary>
    private void OnDrawGizmos()
    {
        #region GroundColliders
        Gizmos.color = Color.cyan;
        Gizmos.DrawLine(gameObject.transform.position,  Vector3.left + gameObject.transform.position + new Vector3(-2.5f, 0f, 0f));
        #endregion

        #region RightGroundColliders
        Gizmos.color = Color.cyan;
        Gizmos.DrawLine(gameObject.transform.position, Vector3.right + gameObject.transform.position + new Vector3(2.5f, 0f, 0f));
        #endregion

        #region RayClimb
        Gizmos.color = Color.green;
        Gizmos.DrawLine(gameObject.transform.position + (new Vector3(4f, 2.5f, 0f)), gameObject.transform.position + new Vector3(5f, 2.5f, 0f));
        #endregion

        #region RayClimbLeft
        Gizmos.color = Color.green;
        Gizmos.DrawLine(gameObject.transform.position + new Vector3(-4f, 2.5f, 0f), gameObject.transform.position + new Vector3(-5f, 2.5f, 0f));
        #endregion

        #region RayLow
        Gizmos.color = Color.yellow;
        Gizmos.DrawLine(gameObject.transform.position + new Vector3(2f, -4f, 0f), gameObject.transform.position + new Vector3(3.1f, -4f, 0f));
        #endregion

        #region RayLowLeft
        Gizmos.color = Color.yellow;
        Gizmos.DrawLine(gameObject.transform.position + new Vector3(-2f, -4f, 0f), gameObject.transform.position + new Vector3(-3.1f, -4f, 0f));
        #endregion

        #region RayHigh
        Gizmos.color = Color.magenta;
        Gizmos.DrawLine(gameObject.transform.position + (new Vector3(4f, -6.4f, 0f)), gameObject.transform.position + new Vector3(5f, -6.4f, 0f));
        #endregion

        #region RayHighLeft
        Gizmos.color = Color.magenta;
        Gizmos.DrawLine(gameObject.transform.position + new Vector3(-4f, -6.4f, 0f), gameObject.transform.position + new Vector3(-5f, -6.4f, 0f));
        #endregion

        #region RayHighUp
        Gizmos.color = Color.magenta;
        Gizmos.DrawLine(gameObject.transform.position + new Vector3(4f, 6.4f, 0f), gameObject.transform.position + new Vector3(5f, 6.4f, 0f));
        #endregion

        #region RayHighLeftUp
        Gizmos.color = Color.magenta;
        Gizmos.DrawLine(gameObject.transform.position + new Vector3(-4f, 6.4f, 0f), gameObject.transform.position + new Vector3(-5f, 6.4f, 0f));
        #endregion

    }
    #endregion

}
