/*
 * Caches the InteractableObject on the animator's object when the state starts. When the state
 * ends it calls InsideObject, which shows that object's extra sprite.
 */
using UnityEngine;

public class PlayerEntered : StateMachineBehaviour
{
    InteractableObject parent;
    public override void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        parent = animator.gameObject.GetComponent<InteractableObject>();
    }

    public override void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        // Throws if the animator's object has no InteractableObject.
        parent.InsideObject();
    }
}
