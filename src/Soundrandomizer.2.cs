using UnityEngine;

public class Soundrandomizer : MonoBehaviour
{
  public AudioSource audioSource;
  public AudioClip[] catSounds;
  private AudioClip activeSound;

  [Range(0.1f, 0.5f)]
  public float volumeChangeMultiplier = 0.2f;

  [Range(0.1f, 0.5f)]
  public float pitchChangeMultiplier = 0.2f;

    /// <summary>
    /// Volume only goes down from 1, while pitch spreads both ways. For example, 0.2 gives volume
    /// 0.8-1 and pitch 0.8-1.2.
    /// </summary>
    public void PlaySound()
  {
    // Get random sound from array, with pitch and volume change, then play one shot
    activeSound = catSounds[Random.Range(0, catSounds.Length)];
    audioSource.volume = Random.Range(1f - volumeChangeMultiplier, 1f);
    audioSource.pitch = Random.Range(1f - pitchChangeMultiplier, 1f + pitchChangeMultiplier);
    audioSource.PlayOneShot(activeSound);
  }

  public void StopSound()
  {
    audioSource.Stop();
  }
}
