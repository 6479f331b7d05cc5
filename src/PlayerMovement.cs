/*
 * Drives a 2D player character from the keyboard. Update reads keys, or the fake-input flags that
 * AutoWalk sets, to turn, walk, sprint, jump, enter doors and set animator parameters. FixedUpdate
 * raycasts down to set grounded and onPlatform and counts idle physics steps. At the end of each
 * Update, probe raycasts read those flags and pick a climb target in jumpTo, jumpOverRay and
 * platformAvailable. The next Space press uses that target to play a climb animation instead of a
 * plain jump. Door triggers store the overlapped Door so E can enter it.
 */
using UnityEngine;

public class PlayerMovement : MonoBehaviour
{
    Rigidbody2D rBody;
    SpriteRenderer sprite;
    Animator animator;
    public CollisionManager manager;
    Menu menu;

    /// <summary>
    /// Set in Update after the movement branch, so each frame's velocity uses the speed chosen the
    /// frame before. It is 0 until the first Update has run.
    /// </summary>
    float speed;
    public float walkSpeed;
    public float sprintSpeed;
    public float jump;

    Vector2 movement;
    public float X;
    public bool facingRight;

    /// <summary>
    /// Cleared when a platform climb starts. While it is false, turning, walking, sprint, door and
    /// slap input are skipped, but Space, Escape and the probes still run.
    /// </summary>
    public bool inputEnabled = true;
    public bool autoWalk;
    public Vector3 movePos;

    /// <summary>
    /// Press flags are reset after one use in Update. Hold flags are not cleared anywhere in this
    /// class.
    /// </summary>
    public bool fakeInputRightPress;
    public bool fakeInputLeftPress;
    public bool fakeInputRightHold;
    public bool fakeInputLeftHold;

    public bool jumpAnimOngoing;
    /// <summary>
    /// 1 means floor to Kanope (low ray), 2 floor to table (high ray), 3 Kanope to table (jump-over
    /// ray). When several probes hit in one frame, the one that runs last wins.
    /// </summary>
    int jumpTo;
    bool jumpOverRay;
    bool grounded;
    bool onPlatform;
    bool canEnterDoor;
    Vector3 rayPosHigh;
    Vector3 rayPosLow;
    Vector3 rayPosJumpOver;
    Collider2D lastHitPlatform;
    int time;
    Door door;
    bool platformAvailable;
    public float moveHeight;
    public LayerMask jumpableSurfaces;
    public LayerMask climbableSurfaces;
    public LayerMask pushableObjects;
    Vector2 floorPos;
    Vector2 animationTarget;

    public Transform cameraTarget;

    void Start()
    {
        rBody = GetComponent<Rigidbody2D>();
        sprite = GetComponent<SpriteRenderer>();
        menu = FindFirstObjectByType<Menu>();
        animator = GetComponent<Animator>();
    }

    void Update()
    {
        movement.x = Input.GetAxis("Horizontal");

        animator.SetFloat("Velocity", rBody.velocityX);

        if (inputEnabled)
        {
            // && binds tighter than ||. A real D press is ignored during auto-walk, but a fake
            // press still acts.
            if (Input.GetKeyDown(KeyCode.D) && !autoWalk || fakeInputRightPress)
            {
                cameraTarget.transform.position = transform.position + new Vector3(0, 2, 0);
                // A fake press is used once, whether or not it turns the player.
                fakeInputRightPress = false;

                if (!facingRight)
                {
                    animator.SetTrigger("TurnRight");
                    facingRight = true;
                }
            }
            if (Input.GetKeyDown(KeyCode.A) && !autoWalk || fakeInputLeftPress)
            {
                cameraTarget.transform.position = transform.position + new Vector3(0, 2, 0);
                fakeInputLeftPress = false;

                if (facingRight)
                {
                    animator.SetTrigger("TurnLeft");
                    facingRight = false;
                }
            }

            if (Input.GetKey(KeyCode.D) && !autoWalk || fakeInputRightHold)
            {
                rBody.velocityX = speed;
                animator.SetBool("KeyPressed", true);
                animator.SetBool("FacingRight", true);
            }
            else if (Input.GetKey(KeyCode.A) && !autoWalk || fakeInputLeftHold)
            {
                rBody.velocityX = -speed;
                animator.SetBool("KeyPressed", true);
                animator.SetBool("FacingRight", false);
            }
            else
            {
                animator.SetTrigger("StoppedMoving");
                animator.SetBool("KeyPressed", false);

                // The body is stopped only when its vertical velocity is exactly zero and it is
                // not sprinting. A jump or fall therefore keeps its horizontal drift.
                if (rBody.velocity.y == 0 && speed != sprintSpeed)
                {
                    rBody.velocity = new Vector2(0, 0);
                }     
            }

            // Sprint needs nonzero horizontal velocity, which the branch above has just set.
            // Holding Shift while standing still keeps walkSpeed.
            if (Input.GetKey(KeyCode.LeftShift) && rBody.velocityX != 0)
            {
                speed = sprintSpeed;
                animator.SetBool("IsSprinting", true);
            }
            else
            {
                speed = walkSpeed;
                animator.SetBool("IsSprinting", false);
            }

            if (Input.GetKeyDown(KeyCode.E) && canEnterDoor && door != null && !Input.GetKey(KeyCode.LeftShift))
            {
                door.PlayerEntered();
            }


            if (Input.GetKeyDown(KeyCode.Mouse0))
            {
                animator.SetTrigger("Slap");
            }
        }
        //controls
        if (Input.GetKeyDown(KeyCode.Space) && grounded && platformAvailable)
        {
            // If jumpTo is still 0, no trigger fires, yet input is still disabled and horizontal
            // velocity is zeroed.
            switch (jumpTo)
            {
                case 1:
                    animator.SetTrigger("FloorToKanope");
                    break;
                case 2:
                    animator.SetTrigger("FloorToTable");
                    break;
                case 3:
                    animator.SetTrigger("KanopeToTable");
                    break;
            }
                     
            Debug.Log("jumping onm object");
            inputEnabled = false;
            rBody.velocityX = 0;
        }
        else if(Input.GetKeyDown(KeyCode.Space) && grounded && !platformAvailable)
        {
            rBody.velocityY = jump;
            animator.SetTrigger("Jump");  
        }

        if (Input.GetKeyDown(KeyCode.Escape))
        {
            menu.CalledMenu();
        }

        // While jumpAnimOngoing is true, no probe runs, so jumpTo and platformAvailable keep their
        // last values.
        if (onPlatform && !jumpAnimOngoing)
        {
            RaycastJumpOver();
            RaycastGrounded();
            RaycastJumpDown();
        }
        else if (!jumpAnimOngoing)
        {
            RaycastGrounded();
        } 
    }

    public void PushObject()
    {
        // Both rays start 0.5 above the origin and reach 2.5 units. Only the side the player faces
        // pushes, setting the hit body's horizontal velocity to ±6.
        RaycastHit2D hitR = Physics2D.Raycast(transform.position + new Vector3(0, .5f, 0), Vector2.right, 2.5f, pushableObjects.value);
        RaycastHit2D hitL = Physics2D.Raycast(transform.position + new Vector3(0, .5f, 0), Vector2.left, 2.5f, pushableObjects.value);

        if (facingRight && hitR.collider != null)
        {
            hitR.collider.GetComponent<Rigidbody2D>().velocityX = 6;
        }
        else if (!facingRight && hitL.collider != null)
        {
            hitL.collider.GetComponent<Rigidbody2D>().velocityX = -6;
        }
    }

    //walk into scene script
    public void AutoWalk(Vector3 movePos)
    {
        // autoWalk is set even when movePos.x equals the current x. In that case no fake flag is
        // raised, and real A/D input stays blocked.
        autoWalk = true;
        if (movePos.x > transform.position.x)
        {
            fakeInputRightPress = true;
            fakeInputRightHold = true;
        }
        else if (movePos.x < transform.position.x)
        {
            fakeInputLeftPress = true;
            fakeInputLeftHold = true;
        }
    }

    void RaycastGrounded()
    {
        // The low ray starts 3.1 ahead and 4 up and casts 1 unit down. It hits climbable tops
        // about 3 to 4 units above the origin, for example at x−3.1 when facing left.
        if (facingRight)
        {
            rayPosLow = new Vector3(3.1f, 4, 0);
        }
        else { rayPosLow = new Vector3(-3.1f, 4, 0); }
        RaycastHit2D hit = Physics2D.Raycast(transform.position + rayPosLow, -Vector2.up, 1, climbableSurfaces.value);
        if (hit.collider != null)
        {
            jumpTo = 1;
            lastHitPlatform = hit.collider;
        }

        if (facingRight)
        {
            rayPosHigh = new Vector3(5, 6.4f, 0);
        }
        else { rayPosHigh = new Vector3(-5, 6.4f, 0); }
        // The high ray is checked after the low one. If both hit, jumpTo ends as 2 and
        // lastHitPlatform is the higher collider.
        RaycastHit2D hit2 = Physics2D.Raycast(transform.position + rayPosHigh, -Vector2.up, 1, climbableSurfaces.value);
        if (hit2.collider != null)
        {
            jumpTo = 2;
            lastHitPlatform = hit2.collider;
        }


        // jumpOverRay comes from the previous RaycastJumpOver call, so standing on a platform
        // keeps a jump target available; it clears once off the platform. jumpTo is never reset
        // when nothing hits.
        if (hit2.collider == null && hit.collider == null && jumpOverRay == false) 
        {
            platformAvailable = false;
        }
        else { platformAvailable = true; }
    }

    private void OnTriggerStay2D(Collider2D collision)
    {
        // Only a door trigger sets door, so another trigger overlapping it does not clear it.
        if (collision.GetComponent<Door>() != null)
        {
            door = collision.GetComponent<Door>();
            canEnterDoor = true;
            door.canEnter = true;
        }
    }
    
    private void OnTriggerExit2D(Collider2D collision)
    {
        // Leaving clears both flags, but door still refers to the exited Door.
        if (collision.GetComponent<Door>() != null)
        {
            door = collision.GetComponent<Door>();
            canEnterDoor = false;
            door.canEnter = false;
        }
    }
    public void CallToPlatform()
    {
        
    }

    void RaycastJumpOver()
    {
        if (facingRight)
        {
            rayPosJumpOver = new Vector3(5, 2.5f, 0);
        }
        else 
        { rayPosJumpOver = new Vector3(-5, 2.5f, 0); }
        // This ray starts 5 ahead and 2.5 up. RaycastJumpOver runs before RaycastGrounded in
        // Update, so a grounded-probe hit in the same frame overwrites jumpTo 3.
        RaycastHit2D hit = Physics2D.Raycast(transform.position + rayPosJumpOver, -Vector2.up, 1, climbableSurfaces.value);
        if (hit.collider != null)
        {
            jumpTo = 3;
            lastHitPlatform = hit.collider;
        }

        if (hit.collider != null)
        {
            jumpOverRay = true;
        }
        else { jumpOverRay = false; }
        
    }

    void RaycastJumpDown()
    {
        if (facingRight)
        {
            rayPosLow = new Vector3(3.1f, -5, 0);

        }
        else { rayPosLow = new Vector3(-3.1f, -5, 0); }
        // The jump-down rays look 5 and 6.4 units below, on jumpableSurfaces, and react only on
        // the frame S is pressed.
        RaycastHit2D hit = Physics2D.Raycast(transform.position + rayPosLow, -Vector2.up, 1, jumpableSurfaces.value);
        if (hit.collider != null)
        {
            if (Input.GetKeyDown(KeyCode.S))
            {
                animator.SetTrigger("JumpDownKanope");
            }
        }

        if (facingRight)
        {
            rayPosHigh = new Vector3(5, -6.4f, 0);
        }
        else { rayPosHigh = new Vector3(-5, -6.4f, 0); }
        RaycastHit2D hit2 = Physics2D.Raycast(transform.position + rayPosHigh, -Vector2.up, 1, jumpableSurfaces.value);
        if (hit2.collider != null)
        {
            // The table drop needs the Kanope ray to have missed, so the nearer surface takes
            // priority.
            if (Input.GetKeyDown(KeyCode.S) && hit.collider == null && grounded == true)
            {
                animator.SetTrigger("JumpDownTable");
            }
        }
    }

    private void FixedUpdate()
    {
        //ground check
        RaycastHit2D hitGround = Physics2D.Raycast(transform.position, -Vector2.up, 1, jumpableSurfaces.value);
        // The ray reaches 1 unit below the origin, and trigger colliders do not count as ground.
        // When not grounded, floorPos is moved far away so the floor gizmo leaves the view.
        if (hitGround.collider != null && hitGround.collider.isTrigger == false)
        {
            grounded = true;
            animator.SetBool("IsGrounded", true);
            floorPos = hitGround.point;
        }
        else { grounded = false; animator.SetBool("IsGrounded", false); floorPos = new Vector2(10000000, 0); }

        RaycastHit2D hitPlatform = Physics2D.Raycast(transform.position, -Vector2.up, 1, climbableSurfaces.value);
        if (hitPlatform.collider != null)
        {
            onPlatform = true;
        }
        else { onPlatform = false; jumpOverRay = false; }


        //inactivity
        if (!Input.anyKey)
        {
            // time counts physics steps with no key held. At Unity's default 0.02 s step, Inactive
            // turns on after about 4 s. From 400 steps, about 8 s, Clean is triggered on every
            // step until a key is pressed.
            time += 1;
        }
        else
        {
            time = 0;
            animator.SetBool("Inactive", false);
        }
        if (time >= 200)
        {
            animator.SetBool("Inactive", true);
        }
        if (time >= 400)
        {
            animator.SetTrigger("Clean");
        }
    }

    public void MoveToPos(Vector3 relativePos)
    {
        // The argument is an offset added to the current position, not a target position.
        transform.position += relativePos;
        Debug.Log(relativePos);
    }

    private void OnDrawGizmos()
    {
        //position gizmo
        Gizmos.color = Color.cyan;
        Gizmos.DrawLine(transform.position, transform.position + Vector3.up);

        //floor gizmo
        Gizmos.color = Color.red;
        Gizmos.DrawLine(floorPos, floorPos + Vector2.right);

        //jumpUp higher gizmo
        Gizmos.color = Color.red;
        Gizmos.DrawLine(transform.position + new Vector3(5, -8, 0), transform.position + new Vector3(5, -8, 0) + Vector3.up);

        //jumpUp lower gizmo
        Gizmos.color = Color.cyan;
        Gizmos.DrawLine(transform.position + new Vector3(5, 6.4f, 0), transform.position + new Vector3(5, 6.4f, 0) + Vector3.up);

        //jumpOver gizmo
        Gizmos.color = Color.cyan;
        Gizmos.DrawLine(transform.position + new Vector3(-5, 2.8f, 0), transform.position + new Vector3(-5, 2.8f, 0) + Vector3.up);
    }

    public void MoveCameraTarget(Vector3 targetPos)
    {
        cameraTarget.position = targetPos;
    }

}
