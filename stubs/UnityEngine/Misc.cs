// Stand-in for the Unity engine: audio, animation, particles, renderers and cameras. Nothing is heard or drawn;
// each records the state the game sets, so it can be read back.
using System.Collections.Generic;

namespace UnityEngine
{
    // A sound; here only its name.
    public sealed class AudioClip : Object
    {
    }

    public sealed class AudioSource : Behaviour
    {
        [field: SerializeField] public AudioClip clip { get; set; }
        [field: SerializeField] public float volume { get; set; } = 1f;
        [field: SerializeField] public bool loop { get; set; }
        [field: SerializeField] public bool mute { get; set; }

        bool m_Playing;

        // Playing from Play until Stop (clips have no length here).
        public bool isPlaying
        {
            get { return m_Playing && clip != null; }
        }

        public void Play()
        {
            m_Playing = true;
        }

        public void Stop()
        {
            m_Playing = false;
        }
    }

    // Records the parameters the game sets.
    public sealed class Animator : Behaviour
    {
        readonly Dictionary<string, bool> bools = new Dictionary<string, bool>();

        public void SetBool(string name, bool value)
        {
            bools[name] = value;
        }

        public bool GetBool(string name)
        {
            bool value;
            return bools.TryGetValue(name, out value) && value;
        }
    }

    // Play and Stop act on this system and the particle systems below it, as in Unity.
    public sealed class ParticleSystem : Component
    {
        bool m_Playing;

        // Playing from Play until Stop (no particle lifetime is simulated).
        public bool isPlaying
        {
            get { return m_Playing; }
        }

        public void Play()
        {
            foreach (ParticleSystem ps in GetComponentsInChildren<ParticleSystem>(true))
                ps.m_Playing = true;
        }

        public void Stop()
        {
            foreach (ParticleSystem ps in GetComponentsInChildren<ParticleSystem>(true))
                ps.m_Playing = false;
        }
    }

    public class Renderer : Component
    {
        [field: SerializeField] public bool enabled { get; set; } = true;
        [field: SerializeField] public int sortingLayerID { get; set; }
        [field: SerializeField] public int sortingOrder { get; set; }
    }

    public sealed class SpriteRenderer : Renderer
    {
        [field: SerializeField] public Color color { get; set; } = Color.white;
    }

    public sealed class Camera : Behaviour
    {
        [field: SerializeField] public float orthographicSize { get; set; } = 5f;
    }
}
