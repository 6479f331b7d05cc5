/*
 * Makes the gathered climbable colliders triggers again when the player touches this floor
 * trigger.
 */
using UnityEngine;

public class FloorTrigger : MonoBehaviour
{

    public CollisionManager manager;
    void Start()
    {
        
    }

    

    void Update()
    {
        
    }

    private void OnTriggerEnter2D(Collider2D collision)
    {
        if(collision.GetComponent<PlayerScript>() != null)
        {
            // The foreach casts each list entry to BoxCollider2D, so every entry must be one.
            foreach (BoxCollider2D col in manager.gameColliders)
            {
                col.isTrigger = true;
            }
        }
    }
}
