// Stand-in for the Unity engine: Animator without curves. A trigger starts the clip the view names
// for it in its prefab view, which plays for its length in scaled time and then calls its
// animation-event method on the object, as the engine's animation events do. The clip keyed "" plays
// whenever the Animator is enabled on an active object.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public partial class Animator : Behaviour
    {
        [Serializable]
        internal sealed class Clip
        {
            public string trigger;
            public float length;
            public string method;
        }

        [SerializeField] Clip[] m_Clips = Array.Empty<Clip>();
        Clip playing;
        float playedTime;

        internal void SetClips(IEnumerable<Clip> clips) => m_Clips = clips.ToArray();

        public void SetTrigger(string name)
        {
            Clip clip = m_Clips.FirstOrDefault(c => c.trigger == name);
            if (clip != null) Play(clip);
        }

        void Play(Clip clip)
        {
            playing = clip;
            playedTime = 0;
        }

        internal override void OnSwitch(bool on)
        {
            playing = null;
            Clip entry = m_Clips.FirstOrDefault(c => c.trigger == "");
            if (on && entry != null) Play(entry);
        }

        /// <summary>The frame's animation pass: a clip that reaches its end calls its event method.</summary>
        internal void Advance(float deltaTime)
        {
            if (playing == null) return;
            playedTime += deltaTime;
            if (playedTime < playing.length) return;
            string method = playing.method;
            playing = null;
            if (!string.IsNullOrEmpty(method)) SendMessage(method);
        }
    }
}
