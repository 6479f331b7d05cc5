using UnityEngine;

/// <summary>
/// Q plays a random clip. Volume falls in 1 - volumeChangeMultiplier..1 and pitch in 1 ±
/// pitchChangeMultiplier, so the default 0.2 gives volume 0.8-1 and pitch 0.8-1.2. catSounds must
/// not be empty.
/// </summary>
public class PlayerSounds : MonoBehaviour
{
    private AudioSource audioSource;
    public AudioClip[] catSounds;
    private AudioClip activeSound;

    [Range(0.1f, 0.5f)]
    public float volumeChangeMultiplier = 0.2f;

    [Range(0.1f, 0.5f)]
    public float pitchChangeMultiplier = 0.2f;

    // Start is called before the first frame update
    void Start()
    {
        audioSource = GetComponent<AudioSource>();
    }

    // Update is called once per frame
    void Update() // Test Line to play sound with keypress
    {
        if (Input.GetKeyDown(KeyCode.Q))
        {
            Debug.Log("meow");
            // Get random sound from array, with volume and pitch change, then play one shot
            activeSound = catSounds[Random.Range(0, catSounds.Length)];

            audioSource.volume = Random.Range(1f - volumeChangeMultiplier, 1f);
            audioSource.pitch = Random.Range(1f - pitchChangeMultiplier, 1f + pitchChangeMultiplier);
            audioSource.PlayOneShot(activeSound);
        }
    }
}
