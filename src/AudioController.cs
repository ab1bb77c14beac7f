/*
 * Keeps the first AudioController as a static instance and destroys the object of any later one.
 * It plays one-shot sounds through its AudioSource, picking the clip by using the SoundType value
 * as an index into Clips.
 */
using UnityEngine;

public class AudioController : MonoBehaviour
{
    public static AudioController Instance;

    /// <summary>
    /// One clip per SoundType, in the enum's order.
    /// </summary>
    public AudioClip[] Clips;

    AudioSource audioSource;

    void Awake()
    {
        if (Instance == null)
        {
            Instance = this;
        }
        else
        {
            Destroy(gameObject);
        }

        audioSource = gameObject.GetComponent<AudioSource>();
    }

    public void PlaySound(SoundType soundType)
    {
        audioSource.PlayOneShot(Clips[(int)soundType]);
    }
}
