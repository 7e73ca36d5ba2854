// Stand-in for the Unity engine: renderers, materials, particle systems, colliders and plain assets.
using System;

namespace UnityEngine
{
    public class Renderer : Behaviour
    {
        [SerializeField] Material m_Material;
        Material m_Own;

        public Material sharedMaterial { get { return m_Material; } set { m_Material = value; } }

        // The renderer's own copy of its material, made on first use as in Unity.
        public Material material
        {
            get
            {
                if (m_Own == null || m_Own != m_Material)
                {
                    m_Own = m_Material != null ? new Material(m_Material) { name = m_Material.name + " (Instance)" } : new Material();
                    m_Material = m_Own;
                }
                return m_Own;
            }
            set { m_Material = m_Own = value; }
        }
    }

    public class MeshRenderer : Renderer { }

    public class LineRenderer : Renderer
    {
        public Vector3[] positions = new Vector3[2];
        public void SetVertexCount(int count) { Array.Resize(ref positions, count); }
        public void SetPosition(int index, Vector3 position) { positions[index] = position; }
    }

    public class Material : Object
    {
        public Color color = Color.white;
        public int renderQueue = 2000;
        internal Material() { }
        public Material(Material source) { name = source.name; color = source.color; renderQueue = source.renderQueue; }
    }

    // Emits emissionRate particles a second while playing (for duration seconds unless it loops);
    // each lives startLifetime seconds of scaled time. With playOnAwake it plays from its creation.
    public class ParticleSystem : Component
    {
        public bool playOnAwake = true, loop = true;
        public float duration = 5, startLifetime = 5, emissionRate = 10;
        float created = Time.time, played = float.NaN, stop = float.PositiveInfinity;

        float start { get { return !float.IsNaN(played) ? played : playOnAwake ? created : float.NaN; } }
        float emitEnd { get { return Math.Min(stop, loop ? float.PositiveInfinity : start + duration); } }
        public bool isPlaying { get { return !float.IsNaN(start) && stop == float.PositiveInfinity && (Time.time < emitEnd || particleCount > 0); } }

        public void Play() { if (!isPlaying) { played = Time.time; stop = float.PositiveInfinity; } }
        public void Stop() { if (isPlaying) stop = Time.time; }

        public int particleCount
        {
            get
            {
                if (float.IsNaN(start)) return 0;
                float now = Time.time, from = Math.Max(start, now - startLifetime), to = Math.Min(now, emitEnd);
                return to > from ? (int)Math.Ceiling((to - from) * emissionRate) : 0;
            }
        }
    }

    public class Collider : Behaviour { }

    public class BoxCollider : Collider
    {
        public Vector3 center, size = Vector3.one;
    }

    public class Texture : Object
    {
        public int width, height;
    }

    public class Texture2D : Texture
    {
        /// <summary>
        /// Only the size is stored and no pixel data is made, unlike Unity's Texture2D, which
        /// allocates pixels of that size.
        /// </summary>
        public Texture2D(int width, int height) { this.width = width; this.height = height; }
    }

    public class AudioClip : Object { }

    /// <summary>
    /// Lists only a few of Unity's platforms.
    /// </summary>
    public enum RuntimePlatform
    {
        OSXEditor = 0, OSXPlayer = 1, WindowsPlayer = 2, WindowsEditor = 7, IPhonePlayer = 8, Android = 11, LinuxPlayer = 13
    }
}
