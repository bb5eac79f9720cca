// Stand-in for the Unity engine: cameras, materials, textures and renderers kept as plain records,
// and particle systems that emit and move their particles; nothing is drawn.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Camera : Behaviour
    {
        public float orthographicSize = 5;
        public Rect rect = new Rect(0, 0, 1, 1);
        public Shader replacementShader;

        /// <summary>
        /// The Camera on the first active object tagged MainCamera is returned even when that
        /// component is disabled, while Unity's Camera.main only returns an enabled camera.
        /// </summary>
        public static Camera main => GameObject.FindGameObjectWithTag("MainCamera")?.GetComponent<Camera>();

        float unitsPerPixel => 2 * orthographicSize / Screen.height;

        public Vector3 ScreenToWorldPoint(Vector3 position)
        {
            Vector3 eye = transform.position;
            // The camera is treated as orthographic and unrotated, and its rect is ignored, unlike
            // Unity, which uses the camera's full projection and orientation.
            return new Vector3(eye.x + (position.x - Screen.width / 2f) * unitsPerPixel, eye.y + (position.y - Screen.height / 2f) * unitsPerPixel, eye.z + position.z);
        }

        public Vector3 WorldToScreenPoint(Vector3 position)
        {
            Vector3 eye = transform.position;
            return new Vector3((position.x - eye.x) / unitsPerPixel + Screen.width / 2f, (position.y - eye.y) / unitsPerPixel + Screen.height / 2f, position.z - eye.z);
        }

        public void SetReplacementShader(Shader shader, string replacementTag) => replacementShader = shader;
        public void ResetReplacementShader() => replacementShader = null;
    }

    public class Shader : Object
    {
        static Dictionary<string, object> globals = new Dictionary<string, object>();

        /// <summary>
        /// A new Shader is always returned for any name, unlike Unity, which gives null when no
        /// shader of that name exists.
        /// </summary>
        public static Shader Find(string name) => new Shader { name = name };
        public static void SetGlobalTexture(string name, Texture value) => globals[name] = value;
        public static void SetGlobalColor(string name, Color value) => globals[name] = value;
        public static Texture GetGlobalTexture(string name) => globals.GetValueOrDefault(name) as Texture;
        public static Color GetGlobalColor(string name) => globals.GetValueOrDefault(name) is Color color ? color : default;
    }

    public class Material : Object
    {
        Dictionary<string, object> values = new Dictionary<string, object>();
        public Shader shader;

        public Material(Shader shader) { this.shader = shader; }

        public Material(Material source)
        {
            shader = source.shader;
            name = source.name;
            values = new Dictionary<string, object>(source.values);
        }

        T get<T>(string name) => values.GetValueOrDefault(name) is T value ? value : default;
        public void SetFloat(string name, float value) => values[name] = value;
        public float GetFloat(string name) => get<float>(name);
        public void SetColor(string name, Color value) => values[name] = value;
        public Color GetColor(string name) => get<Color>(name);
        public void SetMatrix(string name, Matrix4x4 value) => values[name] = value;
        public Matrix4x4 GetMatrix(string name) => get<Matrix4x4>(name);
        public void SetTextureScale(string name, Vector2 value) => values[name + "_Scale"] = value;
    }

    public class Texture : Object
    {
        public int width, height;
    }

    public class Texture2D : Texture
    {
        Color[] pixels;

        public Texture2D(int width, int height)
        {
            this.width = width;
            this.height = height;
            pixels = new Color[width * height];
        }

        public Color[] GetPixels() => (Color[])pixels.Clone();
        public void SetPixels(Color[] colors) => pixels = (Color[])colors.Clone();
        public void Apply() { }
    }

    public class RenderTexture : Texture { }

    public static class Graphics
    {
        /// <summary>
        /// Blit has an empty body, so dest keeps whatever it held, unlike Unity, which renders
        /// source through mat into dest.
        /// </summary>
        public static void Blit(Texture source, RenderTexture dest, Material mat) { }
    }

    public class Sprite : Object { }

    public class Renderer : Component
    {
        bool ownMaterial;
        public Material sharedMaterial;
        public int sortingOrder;

        public Material material
        {
            get
            {
                if (!ownMaterial && !(sharedMaterial is null))
                    sharedMaterial = new Material(sharedMaterial);
                ownMaterial = true;
                return sharedMaterial;
            }
            set
            {
                sharedMaterial = value;
                ownMaterial = true;
            }
        }
    }

    public class MeshRenderer : Renderer { }

    public class SpriteRenderer : Renderer
    {
        public Sprite sprite;
        public Color color = Color.white;
    }

    public static class Gizmos
    {
        public static Color color;

        public static void DrawLine(Vector3 from, Vector3 to) { }
        public static void DrawWireSphere(Vector3 center, float radius) { }
    }

    public class ParticleSystem : Component
    {
        [Serializable]
        public class MainModule
        {
            public int maxParticles = 1000;
            public MinMaxCurve startSpeed = 5, startLifetime = 5;
            public MinMaxGradient startColor;
            public float duration = 5;
            public bool playOnAwake = true;
        }

        [Serializable]
        public class EmissionModule
        {
            public bool enabled = true;
            public float rateOverTime = 10;
        }

        public struct MinMaxCurve
        {
            public float constantMin, constantMax;

            public MinMaxCurve(float min, float max) { constantMin = min; constantMax = max; }

            public static implicit operator MinMaxCurve(float constant) => new MinMaxCurve(constant, constant);
        }

        public struct MinMaxGradient
        {
            public Gradient gradient;

            public MinMaxGradient(Gradient gradient) { this.gradient = gradient; }
        }

        public struct Particle
        {
            public Vector3 position, velocity;
            public float startLifetime, remainingLifetime;
            public uint randomSeed;
        }

        List<Particle> particles = new List<Particle>();
        float emitDue;
        bool wasActive;

        public MainModule main = new MainModule();
        public EmissionModule emission = new EmissionModule();
        public bool isPlaying { get; private set; }
        public int particleCount => particles.Count;

        public void Play() => isPlaying = true;
        public void Stop() => isPlaying = false;

        public int GetParticles(Particle[] buffer)
        {
            int count = Math.Min(buffer.Length, particles.Count);
            particles.CopyTo(0, buffer, 0, count);
            return count;
        }

        public void SetParticles(Particle[] buffer, int count) => particles = new List<Particle>(new ArraySegment<Particle>(buffer, 0, count));

        internal void simulate(float deltaTime)
        {
            if (!gameObject.activeInHierarchy)
            {
                wasActive = false;
                particles.Clear();
                return;
            }
            if (!wasActive && main.playOnAwake)
                isPlaying = true;
            wasActive = true;
            for (int i = particles.Count - 1; i >= 0; i--)
            {
                Particle particle = particles[i];
                particle.remainingLifetime -= deltaTime;
                particle.position += particle.velocity * deltaTime;
                if (particle.remainingLifetime <= 0)
                    particles.RemoveAt(i);
                else
                    particles[i] = particle;
            }
            emitDue = isPlaying && emission.enabled ? emitDue + emission.rateOverTime * deltaTime : 0;
            for (; emitDue >= 1; emitDue--)
            {
                if (particles.Count >= main.maxParticles)
                    continue;
                float lifetime = Random.Range(main.startLifetime.constantMin, main.startLifetime.constantMax);
                // Every particle leaves within 30 degrees either side of the transform's up axis,
                // with no shape module as in Unity, and startColor is never applied.
                Vector3 direction = transform.rotation * Quaternion.Euler(0, 0, Random.Range(-30f, 30f)) * Vector3.up;
                // Particle positions are world positions that move only by velocity, so later
                // moves of the transform leave them behind, unlike Unity's default local
                // simulation space.
                particles.Add(new Particle
                {
                    position = transform.position,
                    velocity = direction * Random.Range(main.startSpeed.constantMin, main.startSpeed.constantMax),
                    startLifetime = lifetime,
                    remainingLifetime = lifetime,
                    randomSeed = (uint)Random.Range(1, int.MaxValue)
                });
            }
        }
    }
}
