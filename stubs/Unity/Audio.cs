// Part of a plain stand-in for the Unity engine, written for this project; it is not the engine.
// Audio clips, sources, the low-pass filter and the mixer: state only, no sound is produced.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public sealed class AudioClip : Object
    {
        public AudioClip(string name, float length)
        {
            this.name = name;
            this.length = length;
        }

        public float length { get; }
    }

    public sealed class AudioSource : Behaviour
    {
        bool playing, paused;

        [field: SerializeField] public AudioClip clip { get; set; }
        [field: SerializeField] public float volume { get; set; } = 1f;
        [field: SerializeField] public float pitch { get; set; } = 1f;
        [field: SerializeField] public bool loop { get; set; }
        public float time { get; set; }
        public bool isPlaying => playing && !paused;

        public void Play()
        {
            if (!isActiveAndEnabled)
            {
                EngineHost.Log("Can not play a disabled audio source (" + name + ")");
                return;
            }
            playing = clip != null;
            paused = false;
            time = 0f;
            if (playing) EngineHost.SoundStarted?.Invoke(this);
        }

        public void Stop()
        {
            playing = false;
            paused = false;
            time = 0f;
        }

        public void Pause() => paused = true;
        public void UnPause() => paused = false;

        internal override void Disabled() => Stop();

        // Sound runs in real time, not scaled by Time.timeScale.
        internal override void Advance()
        {
            if (!isPlaying) return;
            if (clip == null) { Stop(); return; }
            time += Time.unscaledDeltaTime * Math.Abs(pitch);
            if (time < clip.length) return;
            if (!loop) Stop();
            else if (clip.length > 0f) time %= clip.length;
        }
    }

    public sealed class AudioLowPassFilter : Behaviour
    {
    }
}

namespace UnityEngine.Audio
{
    public sealed class AudioMixer : Object
    {
        readonly Dictionary<string, float> values = new Dictionary<string, float>();

        /// <summary>
        /// Any name is stored and true returned; Unity's mixer returns false for a name that is not
        /// an exposed parameter.
        /// </summary>
        public bool SetFloat(string name, float value)
        {
            values[name] = value;
            return true;
        }

        public bool GetFloat(string name, out float value) => values.TryGetValue(name, out value);
    }
}
