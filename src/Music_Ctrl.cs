/*
 * Plays effect clips through one AudioSource: Awake publishes the instance, and Player_Music skips
 * PlayOneShot while Mute_model has muted the source.
 */
using UnityEngine;

/// <summary>
/// Plays the effect sounds: 0 shield, 1 attack, 2 dash.
/// </summary>
public class Music_Ctrl : MonoBehaviour
{
    public static Music_Ctrl music;
    public AudioSource audioSource;
    public AudioClip[] clips;

    void Awake()
    {
        music = this;
    }
    public void Player_Music(int index)
    {
        if (!audioSource.mute)
        {
            audioSource.PlayOneShot(clips[index]);
        }
    }
    public void Mute_model(bool mute)
    {
        audioSource.mute = mute;
    }
}
