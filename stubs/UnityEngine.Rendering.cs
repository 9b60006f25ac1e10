// Stand-in for Unity's cameras, renderers and media (UnityEngine: Camera, Renderer, SpriteRenderer,
// Sprite, Material, TextMesh, Animator, ParticleSystem, AudioSource, Texture2D, GUI, GUILayout, Gizmos).
// Nothing is drawn: each keeps the state the scripts set and read.
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;

namespace UnityEngine
{
    public class Camera : Behaviour
    {
        public float orthographicSize = 5f;
        public float depth;

        public static Camera[] allCameras => Engine.Cameras();
        public static int allCamerasCount => allCameras.Length;

        float UnitsPerPixel => 2f * orthographicSize / Screen.height;
        public Vector3 ScreenToWorldPoint(Vector3 p)
        {
            Vector3 c = transform.position;
            return new Vector3(c.x + (p.x - Screen.width / 2f) * UnitsPerPixel, c.y + (p.y - Screen.height / 2f) * UnitsPerPixel, c.z + p.z);
        }
        public Vector3 WorldToScreenPoint(Vector3 p)
        {
            Vector3 c = transform.position;
            return new Vector3((p.x - c.x) / UnitsPerPixel + Screen.width / 2f, (p.y - c.y) / UnitsPerPixel + Screen.height / 2f, p.z - c.z);
        }
        public Ray ScreenPointToRay(Vector3 p) => new Ray(ScreenToWorldPoint(new Vector3(p.x, p.y, 0f)), Vector3.forward);
    }

    public class Material : Object
    {
        public Color color = Color.white;
    }

    public class Renderer : Component
    {
        public bool enabled = true;
        public Material material;
        public string sortingLayerName = "Default";
        public int sortingOrder;
    }

    public class SpriteRenderer : Renderer
    {
        public Sprite sprite;
        public Color color = Color.white;
    }

    public class ParticleSystemRenderer : Renderer { }

    public class Texture : Object
    {
        public virtual int width { get; protected set; }
        public virtual int height { get; protected set; }
    }

    public class Texture2D : Texture
    {
        [NonSerialized] internal Color[] pixels;
        public Texture2D(int width, int height)
        {
            this.width = width;
            this.height = height;
            pixels = new Color[width * height];
        }
        /// <summary>
        /// Coordinates outside the texture give Color.clear in this stub. Unity instead clamps or
        /// repeats them according to the texture's wrap mode.
        /// </summary>
        public Color GetPixel(int x, int y) => x < 0 || y < 0 || x >= width || y >= height ? Color.clear : pixels[y * width + x];
        public void SetPixel(int x, int y, Color color) { if (x >= 0 && y >= 0 && x < width && y < height) pixels[y * width + x] = color; }
        public void Apply() { }
        /// <summary>Nothing is drawn, so the screen reads as black.</summary>
        public void ReadPixels(Rect source, int destX, int destY, bool recalculateMipMaps)
        {
            for (int y = 0; y < (int)source.height; y++)
                for (int x = 0; x < (int)source.width; x++)
                    SetPixel(destX + x, destY + y, Color.black);
        }

        public byte[] EncodeToPNG()
        {
            MemoryStream raw = new MemoryStream();
            for (int y = height - 1; y >= 0; y--)
            {
                raw.WriteByte(0);
                for (int x = 0; x < width; x++)
                {
                    Color c = pixels[y * width + x];
                    foreach (float f in new[] { c.r, c.g, c.b, c.a }) raw.WriteByte((byte)Mathf.Clamp(f * 255f + 0.5f, 0, 255));
                }
            }
            MemoryStream z = new MemoryStream();
            using (ZLibStream zs = new ZLibStream(z, CompressionLevel.Fastest, true)) raw.WriteTo(zs);
            MemoryStream png = new MemoryStream();
            png.Write(new byte[] { 137, 80, 78, 71, 13, 10, 26, 10 });
            byte[] ihdr = new byte[13];
            BE(ihdr, 0, (uint)width);
            BE(ihdr, 4, (uint)height);
            ihdr[8] = 8;
            ihdr[9] = 6;
            Chunk(png, "IHDR", ihdr);
            Chunk(png, "IDAT", z.ToArray());
            Chunk(png, "IEND", new byte[0]);
            return png.ToArray();
        }
        static void BE(byte[] b, int i, uint v) { b[i] = (byte)(v >> 24); b[i + 1] = (byte)(v >> 16); b[i + 2] = (byte)(v >> 8); b[i + 3] = (byte)v; }
        static void Chunk(Stream s, string type, byte[] data)
        {
            byte[] head = new byte[8];
            BE(head, 0, (uint)data.Length);
            for (int i = 0; i < 4; i++) head[4 + i] = (byte)type[i];
            s.Write(head);
            s.Write(data);
            uint crc = 0xFFFFFFFF;
            foreach (byte b in head.Skip(4).Concat(data))
            {
                crc ^= b;
                for (int k = 0; k < 8; k++) crc = (crc & 1) != 0 ? 0xEDB88320 ^ (crc >> 1) : crc >> 1;
            }
            byte[] tail = new byte[4];
            BE(tail, 0, ~crc);
            s.Write(tail);
        }
    }

    public class Sprite : Object
    {
        public Texture2D texture { get; private set; }
        public Rect rect { get; private set; }
        public float pixelsPerUnit { get; private set; }
        /// <summary>
        /// The pivot argument is dropped and never stored. Unity uses it as the point the sprite is
        /// placed and rotated around.
        /// </summary>
        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot, float pixelsPerUnit) =>
            new Sprite { texture = texture, rect = rect, pixelsPerUnit = pixelsPerUnit, name = "Sprite" };
    }

    public class TextMesh : Component
    {
        public string text = "";
        public Color color = Color.white;
    }

    /// <summary>Keeps the state it was told to play; the host delivers the clips' events.</summary>
    public class Animator : Behaviour
    {
        public string state = "";
        public float speed = 1f;
        [NonSerialized] public int plays;
        readonly Dictionary<string, bool> bools = new Dictionary<string, bool>();
        public void Play(string stateName) { state = stateName; plays++; }
        public void SetBool(string name, bool value) => bools[name] = value;
        public bool GetBool(string name) => bools.TryGetValue(name, out bool v) && v;
    }

    public class ParticleSystem : Component
    {
        public bool isPlaying;
        public float time;
        public void Play() => isPlaying = true;
        public void Stop() => isPlaying = false;
        public void Simulate(float t, bool withChildren, bool restart)
        {
            time = restart ? t : time + t;
        }
    }

    public class AudioClip : Object { }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public float volume = 1f;
        public bool loop;
        public bool isPlaying { get; private set; }
        [NonSerialized] public bool paused;
        [NonSerialized] public int plays;
        public void Play() { isPlaying = true; paused = false; plays++; }
        public void Stop() { isPlaying = false; paused = false; }
        public void Pause() { if (isPlaying) { isPlaying = false; paused = true; } }
        public void UnPause() { if (paused) { isPlaying = true; paused = false; } }
    }

    public class GUIStyle
    {
        public RectOffset padding = new RectOffset();
        public GUIStyle() { }
        public GUIStyle(string styleName) { }
    }

    public static class GUI
    {
        /// <summary>
        /// This always answers false, so any script branch that runs on a click of this button
        /// never runs here. In Unity the button returns true on the frame it is clicked.
        /// </summary>
        public static bool Button(Rect position, Texture image, GUIStyle style) => false;
    }

    public sealed class GUILayoutOption { }

    /// <summary>The text field answers what the host typed; a button answers true when the host pressed its label.</summary>
    public static class GUILayout
    {
        public static void Label(string text, params GUILayoutOption[] options) { }
        public static string TextField(string text, params GUILayoutOption[] options)
        {
            if (Engine.typedText == null) return text;
            string typed = Engine.typedText;
            Engine.typedText = null;
            return typed;
        }
        public static bool Button(string text, params GUILayoutOption[] options) => Engine.pressedButton == text;
        public static void Space(float pixels) { }
    }

    public static class Gizmos
    {
        public static Color color { get; set; }
        public static void DrawLine(Vector3 from, Vector3 to) { }
        public static void DrawWireSphere(Vector3 center, float radius) { }
        public static void DrawSphere(Vector3 center, float radius) { }
    }
}
