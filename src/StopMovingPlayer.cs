/*
 * Pushes the player backwards while this animator state plays. Every update sets the horizontal
 * velocity to 15 against the facing direction.
 */
using UnityEngine;

public class StopMovingPlayer : StateMachineBehaviour
{
    private PlayerScript player;

    public override void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        player = FindFirstObjectByType<PlayerScript>();


    }
    public override void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        // Facing right gives -15 and facing left gives +15.
        if (player.facingRight == true)
        {
            player.GetComponent<Rigidbody2D>().velocityX = -15;
        }
        else
        {
            player.GetComponent<Rigidbody2D>().velocityX = 15;
        }





    }
    /// <summary>
    /// Exit leaves the last velocity in place, so the push stops only when other code changes it.
    /// </summary>
    public override void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
    }
}
