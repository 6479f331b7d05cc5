/*
 * Hides the player when the door animation state starts. On exit it calls AnimEnded on the Door
 * attached to the animator's object, which moves the player to the exit point.
 */
using UnityEngine;

public class MoveRoom : StateMachineBehaviour
{
    PlayerScript player;
    public override void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        player = FindFirstObjectByType<PlayerScript>();
        
        if (player != null)
        {
            player.SpriteEnabled(false);
        }
    }

    public override void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {

        // The animator's GameObject must carry a Door, or this throws.
        animator.GetComponent<Door>().AnimEnded();
     
    }
    
   

}
