/*
 * Stops any current sound clip and starts the hydraulic clip, or only stops the clip.
 */
using UnityEngine;

public class PlayerAnimSounds : MonoBehaviour
{
    
    public void PlayTowSound()
    {
        AudioManager.instance.StopSoundClip();
        AudioManager.instance.PlaySoundClip("hydraulic", true);

    }

    public void StopTowSound()
    {
        AudioManager.instance.StopSoundClip();
    }
}
