/*
 * Moves the camera target down while this animator state plays and places it on exit. On enter it
 * records the player's position. Each update moves the target from there toward five units lower.
 */
using UnityEngine;

public class MoveCamDown : StateMachineBehaviour
{
    private PlayerScript player;
    Vector3 startPosition;
    public override void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        player = FindFirstObjectByType<PlayerScript>();
        startPosition = player ? player.transform.position : Vector3.zero;
    }
    public override void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        // normalizedTime is clamped by Lerp. A player at (0,3,0) gives (0,0.5,0) halfway and
        // (0,-2,0) at the end.
        Vector3 newTransformPosition = Vector3.Lerp(startPosition, startPosition + new Vector3(0, -5, 0), stateInfo.normalizedTime);
        player?.MoveCameraTarget(newTransformPosition);
    }
    public override void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        // At normalizedTime 1 or more this gives the player's start plus two units up, for example
        // (0,5,0). An earlier exit blends from the animator's position.
        Vector3 newTransformPosition = Vector3.Lerp(animator.transform.position, startPosition + new Vector3(0, 2, 0), stateInfo.normalizedTime);
        player?.MoveCameraTarget(newTransformPosition);
    }   
    
}
