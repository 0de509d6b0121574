/*
 * Stand-in for the Unity engine: audio sources, which play for their clip's length, and the
 * audio mixer with its exposed parameters and groups.
 */
using System.Collections.Generic;

namespace UnityEngine
{
    public class AudioSource : Behaviour
    {
        float playingUntil;
        bool playing;

        public AudioClip clip { get; set; }
        public bool loop { get; set; }
        public Audio.AudioMixerGroup outputAudioMixerGroup { get; set; }
        public bool isPlaying { get { return playing && (loop || Time.time < playingUntil); } }

        public void Play()
        {
            if (clip == null) return;
            playing = true;
            playingUntil = Time.time + clip.length;
        }

        public void Stop()
        {
            playing = false;
        }

        public void PlayOneShot(AudioClip clip)
        {
            if (clip == null) return;
            float end = Time.time + clip.length;
            playingUntil = isPlaying ? System.Math.Max(playingUntil, end) : end;
            playing = true;
        }
    }
}

namespace UnityEngine.Audio
{
    public class AudioMixerGroup : Object { }

    public class AudioMixer : Object
    {
        Dictionary<string, float> parameters = new Dictionary<string, float>();
        Dictionary<string, AudioMixerGroup> groups = new Dictionary<string, AudioMixerGroup>();

        public bool SetFloat(string name, float value)
        {
            parameters[name] = value;
            return true;
        }

        public bool GetFloat(string name, out float value)
        {
            return parameters.TryGetValue(name, out value);
        }

        public AudioMixerGroup[] FindMatchingGroups(string subPath)
        {
            // Any sub-path gets a group made on demand, so the result is never empty. Unity
            // returns only groups the mixer holds, which may be none.
            if (!groups.ContainsKey(subPath)) groups[subPath] = new AudioMixerGroup { name = subPath };
            return new[] { groups[subPath] };
        }
    }
}
