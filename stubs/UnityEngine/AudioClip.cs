// Stand-in for UnityEngine.AudioClip (a sound asset; a blank one lasts one second).
namespace UnityEngine
{
    public class AudioClip : Object
    {
        internal float m_Length = 1;

        // Seconds.
        public float length { get { return m_Length; } }
    }
}
