using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Animator state behaviour that overrides only the exit callback.
/// </summary>
public class LoadMainMenuOnEnd : StateMachineBehaviour
{
    //  OnStateExit is called when a transition ends and the state machine finishes evaluating this state
    public override void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        SceneManager.LoadScene("MainMenu");
    }
}
