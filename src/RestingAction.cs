/*
 * Clears the "RestingAction" bool when this state ends. The Animator, PlayerScript and the
 * animator being set must all be on one object.
 */
using UnityEngine;

public class RestingAction : StateMachineBehaviour
{
    public override void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
       animator.GetComponent<PlayerScript>().GetComponent<Animator>().SetBool("RestingAction", false);

    }
}
