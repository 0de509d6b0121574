/*
 * Config is the one shared settings object. It holds the current scene, the current level, the
 * sound and music flags, the audio mixer and the level list. The toggle methods mute or restore a
 * mixer group and save the choice in PlayerPrefs. SaveCurrentLevel records the current level as
 * finished under its name, which is the key Level.IsLevelFinished reads.
 */
using UnityEngine;
using UnityEngine.Audio;

public class Config : Singleton<Config>{
    private EscapeScene currentScene;
    public EscapeScene CurrentScene
    {
        get
        {
            return currentScene;
        }

        set
        {
            currentScene = value;
        }
    }

    /// <summary>
    /// Both flags start true. The property setters change only the flag; only the ToggleX(bool)
    /// methods also change the mixer and PlayerPrefs.
    /// </summary>
    private bool sound = true;
    private bool music = true;

    public AudioMixer mixer;
    public bool Sound
    {
        get
        {
            return sound;
        }

        set
        {
            sound = value;          
        }
    }

    public bool Music
    {
        get
        {
            return music;
        }

        set
        {
            music = value;
        }
    }

    private Level currentLevel;

    public Level CurrentLevel
    {
        get
        {
            return currentLevel;
        }

        set
        {
            currentLevel = value;
        }
    }

    public LevelInfo levels;

   
    public void ToggleMusic()
    {
        music = !music;
        ToggleMusic(music);        
    }

    /// <summary>
    /// The exposed "Music" mixer parameter is set to -80 dB to mute the group or to 0 dB to restore
    /// it. The choice is stored as 1 or 0 under the "Music" key.
    /// </summary>
    public void ToggleMusic(bool value)
    {
        mixer.SetFloat("Music", value ? 0f : -80f);
        PlayerPrefs.SetInt("Music", value ? 1 : 0);
        music = value;
    }

    public void ToggleSound()
    {
        sound = !sound;
        ToggleSound(sound);           
    }

    public void ToggleSound(bool value)
    {
        mixer.SetFloat("Sound FX", value ? 0f : -80f);

        PlayerPrefs.SetInt("Sound", value ? 1 : 0);  //save setting
        sound = value;
    }		
   
    /// <summary>
    /// Writes 1 under the level's name, which is the value Level.IsLevelFinished compares against.
    /// With no current level, nothing is saved.
    /// </summary>
    public void SaveCurrentLevel()
    {
        if (currentLevel != null)
        {
            PlayerPrefs.SetInt(currentLevel.levelName, 1);
        }
    }
}
