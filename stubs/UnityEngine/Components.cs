// Stand-in for the Unity engine: renderers, particles, camera, materials, shaders, sprites and
// audio. Each keeps only what the game's scripts set and read back; nothing is drawn or heard.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Renderer : Component
    {
        public bool enabled = true;
        public Material material;
    }

    public class LineRenderer : Renderer
    {
        public Vector3[] positions = new Vector3[0];
        public float startWidth, endWidth;

        public void SetVertexCount(int count) { System.Array.Resize(ref positions, count); }
        public void SetPosition(int index, Vector3 position) { positions[index] = position; }
        public void SetWidth(float start, float end) { startWidth = start; endWidth = end; }
    }

    public class TrailRenderer : Renderer
    {
        public void Clear() { }
    }

    public class ParticleSystem : Component
    {
        MinMaxCurve rate;
        bool emitting = true;

        /// <summary>A view of the system's emission; what is written to it reaches the system.</summary>
        public EmissionModule emission { get { return new EmissionModule { system = this }; } }

        public struct EmissionModule
        {
            internal ParticleSystem system;
            public bool enabled { get { return system.emitting; } set { system.emitting = value; } }
            public MinMaxCurve rateOverTime { get { return system.rate; } set { system.rate = value; } }
        }

        public struct MinMaxCurve
        {
            public float constantMax;
        }
    }

    public class Camera : Behaviour
    {
        public float orthographicSize = 5f;
    }

    public class Material : Object
    {
        public Shader shader;
        public readonly Dictionary<int, float> floats = new Dictionary<int, float>();

        public Material(Shader shader) { this.shader = shader; }
        public void SetFloat(int nameID, float value) { floats[nameID] = value; }
    }

    public class Shader : Object
    {
        static readonly Dictionary<string, int> ids = new Dictionary<string, int>();

        /// <summary>The shader of that name when the host has added it, else null.</summary>
        public static Shader Find(string name)
        {
            return Engine.shaders.Contains(name) ? new Shader { name = name } : null;
        }

        public static int PropertyToID(string name)
        {
            if (!ids.TryGetValue(name, out int id)) ids[name] = id = ids.Count + 1;
            return id;
        }
    }

    public class Sprite : Object { }

    public class AudioClip : Object { }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public float volume = 1f;
        public bool loop;
        public bool isPlaying { get; private set; }

        public void Play() { isPlaying = clip != null; }
        public void Stop() { isPlaying = false; }
    }
}
