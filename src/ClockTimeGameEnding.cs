using UnityEngine;

public class ClockTimeGameEnding : StateMachineBehaviour
{
    // OnStateEnter is called when a transition starts and the state machine starts to evaluate this state
    private EndingScene endScene;
    /// <summary>
    /// Caches the scene's EndingScene on entry so that leaving this state can start the ending
    /// sequence.
    /// </summary>
    public override void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        endScene = FindFirstObjectByType<EndingScene>();
    }

    // OnStateExit is called when a transition ends and the state machine finishes evaluating this state
    public override void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        // Runs once the clock animation state is left, so the ending begins only after it
        // finishes.
        endScene.Ending();
    }    
}
