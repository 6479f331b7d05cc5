/*
 * Starts the Soundrandomizer on the "Randomizer Purrs" object when the state is entered and stops
 * it on exit. It logs a message when that object is missing.
 */
using UnityEngine;
public class PlaySoundUWU : StateMachineBehaviour
{
    GameObject soundFolder;
    public override void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {

        soundFolder = GameObject.Find("Randomizer Purrs");

        if (GameObject.Find("Randomizer Purrs") == null)
        {
            Debug.Log("couldnt find randomizer");
        }
        // When the object is missing, the null-conditional call skips playback, and the exit call
        // skips in the same way.
        soundFolder?.GetComponent<Soundrandomizer>().PlaySound();

        



    }

    public override void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        soundFolder?.GetComponent<Soundrandomizer>().StopSound();
    }

}
