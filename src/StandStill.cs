/*
 * Freezes the player for the length of an animator state: on entry it zeroes the player's
 * rigidbody velocity and disables input, and on exit it re-enables input.
 */
using UnityEngine;

public class StandStill : StateMachineBehaviour
{
    private PlayerScript player;

    public override void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        player = FindFirstObjectByType<PlayerScript>();
        // With no PlayerScript in the scene, both entry and exit do nothing.
        if (player != null)
        {
            player.GetComponent<Rigidbody2D>().velocity = new Vector2(0f, 0f);
            player.EnableInput(false);
        }
    }

    public override void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        if (player != null)
        {
            player.EnableInput(true);
        }
    }
}
