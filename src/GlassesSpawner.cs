using UnityEngine;

public class GlassesSpawner : MonoBehaviour
{
    public GameObject glasses;
    private PlayerScript player;
    private BoxCollider2D collider;
    /// <summary>
    /// playerCanInteract tracks trigger overlap. playerInteracting tracks whether the player is
    /// hidden in this object.
    /// </summary>
    private bool playerCanInteract, playerInteracting;

    // Start is called once before the first execution of Update after the MonoBehaviour is created
    void Start()
    {
        collider = GetComponent<BoxCollider2D>();
        player = FindFirstObjectByType<PlayerScript>();
    }

    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.GetComponent<PlayerScript>())
        {
            playerCanInteract = true;
        }
    }

    private void OnTriggerExit2D(Collider2D collision)
    {
        if (collision.GetComponent<PlayerScript>())
        {
            // Leaving the trigger always shows the player sprite again and ends the hiding.
            playerCanInteract = false;
            playerInteracting = false;
            if (player != null)
            {
                player.SpriteEnabled(true);
            }
        }
    }

    // Update is called once per frame
    void Update()
    {

        // Right click spawns glasses only while hidden. They use the player's x but this spawner's
        // own y and z.
        if (Input.GetKeyDown(KeyCode.Mouse1) && playerInteracting)
        {
            Instantiate(glasses, new Vector3(player.transform.position.x, transform.position.y, transform.position.z), Quaternion.identity);
        }

        // E toggles hiding, and only while the player overlaps the trigger.
        if (Input.GetKeyDown(KeyCode.E) && playerCanInteract && playerInteracting == false)
        {
            if (player != null)
            {
                player.SpriteEnabled(false);
            }
            playerInteracting = true;

        }
        else if (Input.GetKeyDown(KeyCode.E) && playerCanInteract && playerInteracting == true)
        {
            if (player != null)
            {
                player.SpriteEnabled(true);
            }
            playerInteracting = false;

        }
    }
}
