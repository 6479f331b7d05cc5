using UnityEngine;

public class SoundRandomizer : MonoBehaviour
{
    public AudioSource audioSource;
    public AudioClip[] catSounds;
    private AudioClip activeSound;

    /// <summary>
    /// The integer Random.Range excludes its max, so every clip can be picked. An empty array
    /// throws.
    /// </summary>
    public void PlaySound()
    {
        // Get random sound from array, then play one shot
        activeSound = catSounds[Random.Range(0, catSounds.Length)];
        audioSource.PlayOneShot(activeSound);
    }
}
