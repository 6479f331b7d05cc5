/*
 * While this animator state runs, it pushes objects on every update through the player found when
 * entering the state.
 */
using UnityEngine;

public class Slap : StateMachineBehaviour
{
    PlayerScript player;

    public override void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        player = FindFirstObjectByType<PlayerScript>();
    }

    public override void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        player.PushObject();
    }
}
