/*
 * Hides the player sprite when the animator enters this state, using the first PlayerScript in the
 * scene. Nothing shows it again on exit.
 */
using UnityEngine;

public class HidePlayerOnStateEnter : StateMachineBehaviour
{
    private PlayerScript player;
    public override void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        player = FindFirstObjectByType<PlayerScript>();

        if (player != null)
        {
            player.SpriteEnabled(false);
        }
    }

}
