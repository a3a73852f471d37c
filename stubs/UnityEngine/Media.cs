// Stand-in for the Unity engine's rendering, particles and sound. Nothing is drawn or heard: a
// sound or a particle burst prints one line, so that a run shows what a player would hear and see.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Renderer : Behaviour
    {
        public Material material { get; } = new Material();
    }

    /// <summary>Keeps each colour exactly as it was set.</summary>
    public class Material
    {
        readonly Dictionary<string, Color> colors = new Dictionary<string, Color>();

        public void SetColor(string name, Color value) => colors[name] = value;

        public Color GetColor(string name) => colors.TryGetValue(name, out var value) ? value : default;
    }

    public class ParticleSystem : Component
    {
        public void Play() => System.Console.WriteLine("[particles] " + gameObject.name + " bursts at " + transform.position);
    }

    public class ParticleSystemRenderer : Renderer
    {
    }

    public class AudioClip : Object
    {
    }

    public class AudioSource : Behaviour
    {
        float level = 1f;

        /// <summary>Kept within 0 to 1, as the engine clamps it.</summary>
        public float volume
        {
            get => level;
            set => level = System.Math.Clamp(value, 0f, 1f);
        }

        public void PlayOneShot(AudioClip clip) => System.Console.WriteLine("[sound] " + clip.name);

        public void Play() => System.Console.WriteLine("[sound] " + gameObject.name + " music");

        public void Stop()
        {
        }
    }
}
