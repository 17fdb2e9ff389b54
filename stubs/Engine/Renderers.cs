// Stand-in for Unity's art assets, renderers, particles and Camera (not the engine): they keep their values and draw nothing.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Material : Object
    {
        readonly Dictionary<string, float> m_Values = new Dictionary<string, float>();
        public Material(string name) { this.name = name; }
        public void SetInt(string name, int value) => m_Values[name] = value;
        public int GetInt(string name) => m_Values.TryGetValue(name, out var v) ? (int)v : 0;
    }

    public sealed class Sprite : Object { }
    public class Texture : Object { }
    public sealed class Texture2D : Texture { }
    public sealed class Font : Object { }

    public class Renderer : Component
    {
        public bool enabled { get; set; } = true;
    }

    public sealed class SpriteRenderer : Renderer
    {
        public Sprite sprite { get; set; }
        public Color color { get; set; } = Color.white;
    }

    public sealed class LineRenderer : Renderer
    {
        Vector3[] m_Positions = new Vector3[2];
        public void SetPosition(int index, Vector3 position) => m_Positions[index] = position;
        public void SetPositions(Vector3[] positions) { if (positions.Length > m_Positions.Length) System.Array.Resize(ref m_Positions, positions.Length); positions.CopyTo(m_Positions, 0); }
    }

    public sealed class ParticleSystem : Component
    {
        public bool isPlaying { get; private set; }
        /// <summary>
        /// Play ignores withChildren, and isPlaying stays true until Stop is called; in Unity a
        /// system that does not loop stops playing by itself once its duration is over and its
        /// particles are gone.
        /// </summary>
        public void Play(bool withChildren) => isPlaying = true;
        public void Stop() => isPlaying = false;
    }

    // Orthographic camera: the 1920 x 1080 screen spans 2 * orthographicSize world units in height, centred on the camera.
    public sealed class Camera : Behaviour
    {
        public static Camera main => GameObject.FindWithTag("MainCamera")?.GetComponent<Camera>();
        public float orthographicSize { get; set; } = 5f;
        float Unit => 2f * orthographicSize / Screen.height;
        public Vector3 ScreenToWorldPoint(Vector3 p)
        {
            var c = transform.position;
            return new Vector3(c.x + (p.x - Screen.width / 2f) * Unit, c.y + (p.y - Screen.height / 2f) * Unit, c.z + p.z);
        }
        public Vector3 WorldToViewportPoint(Vector3 p)
        {
            var c = transform.position;
            return new Vector3(((p.x - c.x) / Unit + Screen.width / 2f) / Screen.width, ((p.y - c.y) / Unit + Screen.height / 2f) / Screen.height, p.z - c.z);
        }
    }
}
