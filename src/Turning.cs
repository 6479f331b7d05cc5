/*
 * Halts the scene's player and locks its input while this animator state plays, then restores
 * input and clears turning on exit.
 */
using UnityEngine;

public class Turning : StateMachineBehaviour
{
    PlayerScript player;
    override public void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        // Cached so exit restores the same player found on entry.
        player = FindFirstObjectByType<PlayerScript>();
        if (player != null)
        {
            player.GetComponent<Rigidbody2D>().velocity = new Vector2(0, 0);
            player.EnableInput(false);
            player.turning = true;
        }
    }
    override public void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        if (player != null)
        {
            player.EnableInput(true);
            player.turning = false;
        }
    }
}
