/*
 * Plays the game's audio through one persistent singleton with three sources: looping music,
 * one-shot effects and one looping effect. Init must run before PlaySound or SetLoopSound, since
 * it creates the sources. Calling Init again only rewires the mixer groups and restarts the theme
 * if it has stopped.
 */
using UnityEngine;

public class SoundPull : Singleton<SoundPull>
{
    public AudioClip mainTheme;
    public AudioClip click;
    public AudioClip endLevel;

    public AudioSource sound;
    private AudioSource music;
    private AudioSource loopSound;

    public void Init()
    {
        // sound doubles as the marker that all three sources already exist.
        if (sound == null)
        {
            music = gameObject.AddComponent<AudioSource>();
            sound = gameObject.AddComponent<AudioSource>();
            loopSound = gameObject.AddComponent<AudioSource>();
        }

        if (Config.Instance.mixer != null)
        {
            // Takes the first group matching each name, so the mixer must hold "Music" and "Sound
            // FX" groups.
            music.outputAudioMixerGroup = Config.Instance.mixer.FindMatchingGroups("Music")[0];
            sound.outputAudioMixerGroup = Config.Instance.mixer.FindMatchingGroups("Sound FX")[0];
            // The loop source shares the effects group, so effect volume governs it too.
            loopSound.outputAudioMixerGroup = sound.outputAudioMixerGroup;
        }

        if (mainTheme != null && !music.isPlaying)
        {
            music.clip = mainTheme;
            music.loop = true;
            music.Play();
        }
    }

    public void PlaySound(AudioClip clip)
    {
        sound.PlayOneShot(clip);
    }

    public void SetLoopSound(AudioClip clip)
    {
        // A null clip stops the loop instead of playing.
        if (clip == null)
        {
            loopSound.Stop();
            return;
        }
        loopSound.clip = clip;
        loopSound.loop = true;
        loopSound.Play();
    }

    public static void ClickSound()
    {
        Instance.PlaySound(Instance.click);
    }

    public static void EndLevelSound()
    {
        Instance.PlaySound(Instance.endLevel);
    }
}
