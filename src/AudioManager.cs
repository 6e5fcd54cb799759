using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Plays the scene's clips by name: one-shot sounds, and one looping sound that can be stopped.
/// </summary>
public class AudioManager : MonoBehaviour
{
    public static AudioManager instance;

    public List<AudioClip> clips;
    public AudioSource soundSource;
    public AudioSource loopSource;

    private void Awake()
    {
        instance = this;
    }

    public void PlaySound(string name)
    {
        var clip = clips.Find(item => item.name == name);
        if (clip != null)
        {
            soundSource.PlayOneShot(clip);
        }
    }

    public void PlaySoundClip(string name, bool loop)
    {
        var clip = clips.Find(item => item.name == name);
        if (clip != null)
        {
            loopSource.clip = clip;
            loopSource.loop = loop;
            loopSource.Play();
        }
    }

    public void StopSoundClip()
    {
        loopSource.Stop();
    }
}
