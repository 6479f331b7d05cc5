/*
 * Plays every assigned clip through the required AudioSource at Start; all PlayOneShot calls
 * happen in one frame and overlap.
 */
using System.Collections;
using UnityEngine;

[RequireComponent(typeof(AudioSource))]
public class SoundRandomizer2 : MonoBehaviour
{
    public AudioClip[] _audioClips;

    AudioSource _audioSource;

    private void Awake()
    {
        _audioSource = GetComponent<AudioSource>();
    }

    private void Start()
    {
        for (int i = 0; i < _audioClips.Length; i++)
        {
            _audioSource.PlayOneShot(_audioClips[i]);
            // Each coroutine started here only yields until the source stops playing; the loop
            // does not wait for it.
            StartCoroutine("WaitForMusicEnd");
        }
    }

    IEnumerator WaitForMusicEnd()
    {
        while (_audioSource.isPlaying)
        {
            yield return null;
        }
    }
}
