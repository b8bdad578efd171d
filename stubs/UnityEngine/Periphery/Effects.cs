// Stand-in for the Unity engine: ParticleSystem and AudioSource (sound is "played" by printing it).
using System;

namespace UnityEngine
{
    /// <summary>No particles are drawn, so playing does nothing.</summary>
    public partial class ParticleSystem : Component
    {
        public void Play() { }
    }

    /// <summary>Prints what it plays, which is what the device's speaker would do.</summary>
    public partial class AudioSource : Behaviour
    {
        [SerializeField] AudioClip m_Clip;
        [SerializeField] float m_Volume = 1;
        [SerializeField] bool m_Loop;
        // Clips are blank (no samples): a clip that does not loop is over as soon as it starts.
        bool playing;
        bool paused;

        /// <summary>Changing the clip stops the one playing.</summary>
        public AudioClip clip
        {
            get => m_Clip;
            set
            {
                if (value != m_Clip) Stop();
                m_Clip = value;
            }
        }
        public float volume { get => m_Volume; set => m_Volume = Mathf.Clamp01(value); }
        public bool loop { get => m_Loop; set => m_Loop = value; }

        public void Play()
        {
            if (m_Clip == null) return;
            playing = m_Loop;
            paused = false;
            Print($"play {m_Clip.name} volume {m_Volume:0.##}{(m_Loop ? " loop" : "")}");
        }

        public void Pause()
        {
            if (!playing || paused) return;
            paused = true;
            Print($"pause {m_Clip.name}");
        }

        public void UnPause()
        {
            if (!paused) return;
            paused = false;
            Print($"resume {m_Clip.name}");
        }

        public void Stop()
        {
            if (!playing) return;
            playing = paused = false;
            Print($"stop {m_Clip.name}");
        }

        static void Print(string what) => Console.WriteLine($"[audio] {what}");
    }
}
