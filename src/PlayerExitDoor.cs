/*
 * Shows the player again when the exit animation state ends. If the animator belongs to an
 * InteractableObject, it then calls ExitAnimEnded, which passes the object's position to
 * player.JumpAnimEnded.
 */
using UnityEngine;
public class PlayerExitDoor : StateMachineBehaviour
{
    PlayerScript player;
    public override void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        player = FindFirstObjectByType<PlayerScript>();
    }

    public override void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        // If no player was found on enter, neither step runs.
        if (player != null)
        {
            player.SpriteEnabled(true);
            InteractableObject interactable = animator.GetComponent<InteractableObject>();
            
            if (interactable != null)
            {
                interactable.ExitAnimEnded();
            }

        }
    }
}
