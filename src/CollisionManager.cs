/*
 * Gathers the Collider2D of every object tagged "Climbable" at start. They are appended to any
 * colliders already set in the inspector. ClearColliders makes each gathered collider a trigger
 * again so the player can pass through.
 */
using System.Collections.Generic;
using UnityEngine;

public class CollisionManager : MonoBehaviour
{
    public List<Collider2D> gameColliders;
    GameObject[] climbableObjects;
    void Start()
    {
        foreach (GameObject climbableObject in GameObject.FindGameObjectsWithTag("Climbable"))
        {
            gameColliders.Add(climbableObject.GetComponent<Collider2D>());
        }
    }

    public void ClearColliders()
    {
       foreach (Collider2D col in gameColliders)
       {
            col.isTrigger= true;

       }
    }

        
   
    void Update()
    {
        
    }
}
