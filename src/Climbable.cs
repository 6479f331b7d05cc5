/*
 * Turns this object into a platform the player can jump onto. At start its collider becomes a
 * trigger on the "Climbable" layer, so the player passes through it. JumpOn makes the collider
 * solid unless alwaysTrigger is set, shows the extra sprite and marks the player as on the
 * platform. While that flag holds, Update has the player clamp its movement to this collider each
 * frame. JumpedOff clears the flag but leaves isTrigger as it is. FloorTrigger and
 * CollisionManager turn the colliders they gather back into triggers.
 */
using System.Collections;
using UnityEngine;

public class Climbable : MonoBehaviour
{
    private Collider2D platform;
    [SerializeField] private GameObject additionalSprite;
    private SpriteRenderer sprtRenderer;
    private PlayerScript player;
    private string jumpAnim;
    public bool alwaysTrigger;
    public System.Collections.Generic.List<GameObject> possiblePlatforms;
    public bool playerOnPlatform;

    void Start()
    {
        sprtRenderer = GetComponent<SpriteRenderer>();
        player = FindFirstObjectByType<PlayerScript>();
        platform = GetComponent<Collider2D>();
        // Starts as a trigger so the player can walk past until JumpOn makes it solid.
        platform.isTrigger = true;
        int climbLayer = LayerMask.NameToLayer("Climbable");
        gameObject.layer = climbLayer;

        if (additionalSprite != null)
        {
            additionalSprite.SetActive(false);
        }
    }

    void Update()
    {
        if (playerOnPlatform)
        {
            // Runs every frame between JumpOn and JumpedOff.
            player.ClampMovement(platform);
        }
    }


    private void FixedUpdate()
    {

    }

    public void JumpOn()
    {
        if (additionalSprite != null)
        {
            additionalSprite.SetActive(true);
        }
        // alwaysTrigger platforms stay pass-through even while the player stands on them.
        if (alwaysTrigger == false)
        {
            platform.isTrigger = false;
        }
        player.onPlatform = true;
        playerOnPlatform = true;
        Debug.Log("player entered platform" + gameObject.name);
    }

    public void JumpedOff()
    {
        playerOnPlatform = false;
        // For pass-through platforms, the player's platform references go back to the collider of
        // the object tagged "Floor". That object must exist and carry a Collider2D.
        if (alwaysTrigger == true)
        {
            Collider2D floorcol = GameObject.FindGameObjectWithTag("Floor").GetComponent<Collider2D>();
            player.hitPlatform = floorcol;
            player.currentPlatform = floorcol;
        }
        Debug.Log("player exited platform" + gameObject.name);
    }

    private IEnumerator PlayerExit()
    {
        yield return new WaitForSeconds(1);

    }

    public void DisableAdditionalSprite()
    {
        if (additionalSprite != null)
        {
            additionalSprite.SetActive(false);
        }
    }
}
