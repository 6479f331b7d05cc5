/*
 * Plays a random meow clip through this object's AudioSource. Before each one-shot it randomizes
 * both volume and pitch.
 */
using UnityEngine;

public class MoewRandomizer : MonoBehaviour
{
    AudioSource audioSource;
    public AudioClip[] meowSounds;

    [Range(0.1f, 0.5f)] float volumeChangeMultiplier = 0.2f;
    [Range(0.1f, 0.5f)] float pitchChangeMultiplier = 0.2f;

    AudioClip activeSound;

    private void Start()
    {
        audioSource = GetComponent<AudioSource>();
        
    }

    public void Meow()
    {

        // Random.Range excludes the upper bound, giving indices 0..Length-1. The array must not be
        // empty.
        activeSound = meowSounds[Random.Range(0, meowSounds.Length)];

        audioSource.volume = Random.Range(1f - volumeChangeMultiplier, 1f);
        // With the default 0.2, pitch falls between 0.8 and 1.2 and volume between 0.8 and 1. Both
        // stay on the source afterwards.
        audioSource.pitch = Random.Range(1f - pitchChangeMultiplier, 1f + pitchChangeMultiplier);
        audioSource.PlayOneShot(activeSound);
    }

    // Update is called once per frame
    void Update()
    {

    }
}
