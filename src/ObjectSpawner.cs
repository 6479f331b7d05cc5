/*
 * Lets the player spawn a copy of a prefab while standing in this object's trigger. Entering or
 * leaving the trigger toggles a flag, and pressing E while it is set creates the copy at this
 * position and gives it to the player's pickup.
 */
using UnityEngine;

public class ObjectSpawner : MonoBehaviour
{
    [SerializeField] GameObject instance;
    bool canInteract;

    PlayerScript player;

    void Start()
    {
        player = FindFirstObjectByType<PlayerScript>();
    }

    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.GetComponent<PlayerScript>())
        {
            canInteract = true;
        }
    }

    private void OnTriggerExit2D(Collider2D collision)
    {
        if (collision.GetComponent<PlayerScript>())
        {
            canInteract = false;
            Debug.Log("can interact false");
        }
    }

    void Update()
    {
        if (Input.GetKeyDown(KeyCode.E) && canInteract)
        {
            GameObject spawnedObject = Instantiate(instance, transform.position, Quaternion.identity);
            // heldObject is assigned before InteractE runs with the same spawned object.
            player.heldObject = spawnedObject;

            
            player.InteractE("pickUp", spawnedObject);
            Debug.Log("interact you fuckass");
        }
    }
}
