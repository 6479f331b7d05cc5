/*
 * Moves the player's camera target in a straight line while an animator state plays, and tells the
 * player when the jump animation starts and ends. On enter it finds the player and records where
 * the camera target starts. Each update moves the target toward that start plus endPositionRel. On
 * exit it reports the player's position plus the same offset as the landing point.
 */
using UnityEngine;
using static UnityEngine.Rendering.DebugUI;

public class AnimationTarget : StateMachineBehaviour
{
    private Vector3 startCameraTargetPosition;
    public Vector3 endPositionRel;
    private PlayerScript player;
    GameObject soundFolder;

    public override void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        player = FindFirstObjectByType<PlayerScript>();
        player.JumpAnimStarted();
        startCameraTargetPosition = player ? player.cameraTarget.transform.position : Vector3.zero;
        soundFolder = GameObject.Find("Randomizer Chirps");



    }

    public override void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        // Vector3.Lerp clamps normalizedTime to 0..1. With endPositionRel (2,4,0), the target is
        // at start+(1,2,0) halfway through, and it stays at start+(2,4,0) if the state runs past
        // its length.
        Vector3 newTransformPosition = Vector3.Lerp(startCameraTargetPosition, startCameraTargetPosition + endPositionRel, stateInfo.normalizedTime);
        player?.MoveCameraTarget(newTransformPosition);
    }

    public override void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        player.JumpAnimEnded(player.transform.position + endPositionRel);
    }


}
