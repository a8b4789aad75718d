// Stand-in for the Unity engine's audio: there is no sound device here, so a sound that would be heard
// is printed as "play NAME", and a mixer parameter that is set as "mixer NAME = VALUE".
using System.Collections.Generic;
using System.Globalization;

namespace UnityEngine
{
    public class AudioSource : Behaviour
    {
        public bool mute;
        public float volume = 1;
        public bool isPlaying { get; private set; }

        public void Play()
        {
            isPlaying = true;
            if (!mute && AudioListener.volume > 0)
                Debug.Log("play " + name);
        }

        public void Stop() => isPlaying = false;
    }

    public static class AudioListener
    {
        public static float volume = 1;
    }
}

namespace UnityEngine.Audio
{
    public class AudioMixer : Object
    {
        readonly Dictionary<string, float> parameters = new Dictionary<string, float>();

        public bool SetFloat(string name, float value)
        {
            parameters[name] = value;
            Debug.Log("mixer " + name + " = " + value.ToString(CultureInfo.InvariantCulture));
            return true;
        }

        public bool GetFloat(string name, out float value) => parameters.TryGetValue(name, out value);
    }
}
