/*
 * Declares an animator state behaviour whose enter, update and exit callbacks all have empty
 * bodies, so placing it on a state changes nothing, and none of its fields are read here.
 */
using UnityEngine;

public class AnimTargetDown : StateMachineBehaviour
{
    private Vector3 startPosition;
    public Vector3 endPositionRel;
    private PlayerScript player;
    GameObject soundFolder;
    public CollisionManager manager;
    public override void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
       
    }

    public override void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
    }
    public override void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {

    }

}
