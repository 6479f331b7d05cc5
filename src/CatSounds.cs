/*
 * Plays a randomly chosen meow or mrow clip through this object's AudioSource. It sets a random
 * volume before each one-shot.
 */
using UnityEngine;

public class CatSounds : MonoBehaviour
{
    AudioSource audioSource;
    public AudioClip[] meowSounds;
    public AudioClip[] mrowSounds;

    [Range(0.1f, 0.5f)] float volumeChangeMultiplier = 0.2f;
    [Range(0.1f, 0.5f)] float pitchChangeMultiplier = 0.2f;

    AudioClip activeSound;

    private void Start()
    {
        audioSource = GetComponent<AudioSource>();

    }

    public void Meow() 
    {
        
        // The integer Random.Range excludes its maximum, so the index runs 0..Length-1. Each array
        // must hold at least one clip.
        activeSound = meowSounds[Random.Range(0, meowSounds.Length)];

        // With the default 0.2 the volume lands between 0.8 and 1. It stays on the source until
        // the next call.
        audioSource.volume = Random.Range(1f - volumeChangeMultiplier, 1f);
        audioSource.PlayOneShot(activeSound);
    }

    public void Mrow()
    {
        
        activeSound = mrowSounds[Random.Range(0, mrowSounds.Length)];

        audioSource.volume = Random.Range(1f - volumeChangeMultiplier, 1f);
        audioSource.PlayOneShot(activeSound);
    }

    // Update is called once per frame
    void Update()
    {

    }
}
