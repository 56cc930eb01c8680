/*
 * Enables the AudioSource at the given array index; an out-of-range index throws.
 */
using UnityEngine;

public class PlaySoundIntro : MonoBehaviour
{
    public AudioSource[] audioSource;

    public void PlaySound(int audioSourceNumber)
    {
        audioSource[audioSourceNumber].enabled = true;
    }
}
