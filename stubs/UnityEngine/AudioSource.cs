// Stand-in for UnityEngine.AudioSource (plays clips; playing prints "sound: CLIPNAME").
namespace UnityEngine
{
    public class AudioSource : Behaviour
    {
        AudioClip m_Clip;
        float m_Volume = 1;
        bool m_Playing;
        float m_Time;
        float m_Delay;

        public AudioClip clip
        {
            get { return m_Clip; }
            set { m_Clip = value; }
        }

        // Scene setting: the clip starts over at its end.
        public bool loop;

        public float volume
        {
            get { return m_Volume; }
            set { m_Volume = value; }
        }

        // Playback position in seconds, advanced by the frames.
        public float time { get { return m_Time; } }

        public bool isPlaying { get { return m_Playing; } }

        // delay is in samples at 44.1 kHz.
        public void Play(ulong delay = 0)
        {
            m_Delay = delay / 44100f;
            m_Time = 0;
            m_Playing = m_Clip != null;
            // A silent source (volume 0) is not heard.
            if (m_Volume > 0) Runtime.Print("sound: " + (m_Clip != null ? m_Clip.name : name));
        }

        // Plays the clip over whatever this source plays; clip, time and isPlaying are unchanged.
        public void PlayOneShot(AudioClip clip)
        {
            if (clip != null && m_Volume > 0) Runtime.Print("sound: " + clip.name);
        }

        public void Stop()
        {
            if (m_Playing && m_Volume > 0) Runtime.Print("sound stopped: " + m_Clip.name);
            m_Playing = false;
            m_Time = 0;
        }

        internal void Advance(float dt)
        {
            if (!m_Playing) return;
            if (m_Delay > 0)
            {
                m_Delay -= dt;
                if (m_Delay >= 0) return;
                dt = -m_Delay;
                m_Delay = 0;
            }
            m_Time += dt;
            if (loop && m_Clip != null && m_Clip.length > 0)
                m_Time %= m_Clip.length;
            else if (m_Clip == null || m_Time >= m_Clip.length)
            {
                m_Playing = false;
                m_Time = 0;
            }
        }
    }
}
