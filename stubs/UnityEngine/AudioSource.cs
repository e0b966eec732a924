// Stands in for UnityEngine.AudioClip and AudioSource: no sound device; a source records and logs each clip
// it is asked to play.
using System.Collections.Generic;

namespace UnityEngine
{
    public class AudioClip : Object
    {
        public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool stream) =>
            new AudioClip { name = name };
    }

    public class AudioSource : Behaviour
    {
        public readonly List<AudioClip> PlayedClips = new List<AudioClip>();

        public void PlayOneShot(AudioClip clip)
        {
            PlayedClips.Add(clip);
            Debug.Log("AudioSource plays " + (clip == null ? "nothing" : clip.name));
        }
    }
}
