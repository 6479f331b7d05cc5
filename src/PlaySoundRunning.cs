/*
 * Declares an animator state behaviour whose enter and update callbacks are empty, so it has no
 * effect on the state it is attached to.
 */
using UnityEngine;

public class PlaySoundRunning : StateMachineBehaviour
{
    
    GameObject soundFolder;
    public override void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {

    }

    public override void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    { 
        
       
    }

    
}
