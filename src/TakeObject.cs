/*
 * Finds the player when this animator state starts and, when the state ends, tells the player's
 * held object to start attaching; heldObject must be set by then.
 */
using UnityEngine;

public class TakeObject : StateMachineBehaviour
{
    private PlayerScript player;

    public override void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        player = FindFirstObjectByType<PlayerScript>();
    }

    public override void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        player.heldObject.GetComponent<HoldableObject>().StartAttach();
        Debug.Log("attach object to socket");
    }
}
