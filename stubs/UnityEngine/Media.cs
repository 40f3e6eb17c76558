// Stand-in for the Unity engine: textures, renderers, colliders, sound, camera and the platform bridges.
// Nothing is drawn or played; devices (camera, microphone, Android) answer that they are not there.
using System;
using System.IO;
using System.IO.Compression;

namespace UnityEngine
{
    public class Texture : Object
    {
        public virtual int width { get; set; }
        public virtual int height { get; set; }
    }

    public class Texture2D : Texture
    {
        private Color[] pixels;
        private byte[] encoded;

        public Texture2D(int width, int height)
        {
            this.width = width;
            this.height = height;
            pixels = new Color[width * height];
        }

        // Reads the size from a PNG or JPEG header and keeps the file's bytes.
        public bool LoadImage(byte[] data)
        {
            if (data == null || data.Length < 24) return false;
            if (data[0] == 0x89 && data[1] == 'P' && data[2] == 'N' && data[3] == 'G')
            {
                width = BigEndian(data, 16);
                height = BigEndian(data, 20);
            }
            else if (data[0] == 0xFF && data[1] == 0xD8)
            {
                int i = 2;
                while (i + 9 < data.Length && data[i] == 0xFF)
                {
                    byte marker = data[i + 1];
                    int len = (data[i + 2] << 8) | data[i + 3];
                    if (marker >= 0xC0 && marker <= 0xC3)
                    {
                        height = (data[i + 5] << 8) | data[i + 6];
                        width = (data[i + 7] << 8) | data[i + 8];
                        break;
                    }
                    i += 2 + len;
                }
            }
            else return false;
            // The pixels are left as all-zero colours instead of being decoded from the file,
            // unlike Unity, which fills the texture with the image. GetPixels after a load gives
            // blank pixels.
            pixels = new Color[width * height];
            encoded = data;
            return true;
        }

        private static int BigEndian(byte[] b, int at) { return (b[at] << 24) | (b[at + 1] << 16) | (b[at + 2] << 8) | b[at + 3]; }

        public Color[] GetPixels() { return (Color[])pixels.Clone(); }

        public Color[] GetPixels(int x, int y, int blockWidth, int blockHeight)
        {
            Color[] block = new Color[blockWidth * blockHeight];
            for (int j = 0; j < blockHeight; j++)
                Array.Copy(pixels, (y + j) * width + x, block, j * blockWidth, blockWidth);
            return block;
        }

        public void SetPixels(Color[] colors) { pixels = (Color[])colors.Clone(); encoded = null; }

        public void SetPixels(int x, int y, int blockWidth, int blockHeight, Color[] colors)
        {
            for (int j = 0; j < blockHeight; j++)
                Array.Copy(colors, j * blockWidth, pixels, (y + j) * width + x, blockWidth);
            encoded = null;
        }

        public void SetPixel(int x, int y, Color c) { pixels[y * width + x] = c; encoded = null; }

        public Color GetPixel(int x, int y) { return pixels[y * width + x]; }

        /// <summary>
        /// This does nothing, whereas Unity uploads the changed pixels to the graphics card. Here
        /// the pixel array is all there is.
        /// </summary>
        public void Apply() { }

        public void Resize(int w, int h) { width = w; height = h; pixels = new Color[w * h]; encoded = null; }

        // The loaded image's own bytes, or the pixels written as an RGBA PNG.
        public byte[] EncodeToPNG()
        {
            // A PNG that was loaded and not changed since comes back as its own bytes, whereas
            // Unity always encodes the texture anew.
            if (encoded != null && encoded[0] == 0x89) return encoded;
            MemoryStream raw = new MemoryStream();
            for (int y = height - 1; y >= 0; y--)
            {
                raw.WriteByte(0);
                for (int x = 0; x < width; x++)
                {
                    Color32 c = pixels[y * width + x];
                    raw.Write(new[] { c.r, c.g, c.b, c.a }, 0, 4);
                }
            }
            MemoryStream z = new MemoryStream();
            using (ZLibStream zs = new ZLibStream(z, CompressionLevel.Optimal, true)) raw.WriteTo(zs);
            MemoryStream png = new MemoryStream();
            png.Write(new byte[] { 0x89, (byte)'P', (byte)'N', (byte)'G', 13, 10, 26, 10 }, 0, 8);
            byte[] head = new byte[13];
            Put(head, 0, (uint)width);
            Put(head, 4, (uint)height);
            head[8] = 8;
            head[9] = 6;
            Chunk(png, "IHDR", head);
            Chunk(png, "IDAT", z.ToArray());
            Chunk(png, "IEND", new byte[0]);
            return png.ToArray();
        }

        private static void Put(byte[] b, int at, uint v) { b[at] = (byte)(v >> 24); b[at + 1] = (byte)(v >> 16); b[at + 2] = (byte)(v >> 8); b[at + 3] = (byte)v; }

        private static void Chunk(Stream s, string type, byte[] data)
        {
            byte[] len = new byte[4];
            Put(len, 0, (uint)data.Length);
            s.Write(len, 0, 4);
            byte[] td = new byte[4 + data.Length];
            for (int i = 0; i < 4; i++) td[i] = (byte)type[i];
            Array.Copy(data, 0, td, 4, data.Length);
            s.Write(td, 0, td.Length);
            uint crc = 0xFFFFFFFF;
            foreach (byte b in td)
            {
                crc ^= b;
                for (int k = 0; k < 8; k++) crc = (crc & 1) != 0 ? 0xEDB88320 ^ (crc >> 1) : crc >> 1;
            }
            byte[] c = new byte[4];
            Put(c, 0, ~crc);
            s.Write(c, 0, 4);
        }
    }

    public class Material : Object
    {
        public Color color = Color.white;
        public Texture mainTexture;
    }

    public class Renderer : Component
    {
        public bool enabled = true;
        public Material material = new Material();
    }

    public class Collider : Component
    {
        public bool enabled = true;
    }

    public class BoxCollider : Collider
    {
        public Vector3 size = Vector3.one;
        public Vector3 center = Vector3.zero;
    }

    public class Camera : Behaviour
    {
        /// <summary>
        /// This returns the first Camera found, whatever its tag, unlike Unity, which returns the
        /// first enabled camera tagged MainCamera.
        /// </summary>
        public static Camera main { get { return Object.FindObjectOfType<Camera>(); } }
        public float fieldOfView = 60f;
        public float orthographicSize = 1f;
    }

    public class Animation : Behaviour
    {
        public bool isPlaying { get; private set; }
        /// <summary>
        /// This always reports success and ignores any clip name, unlike Unity, which returns false
        /// when there is no clip to play.
        /// </summary>
        public bool Play() { isPlaying = true; return true; }
        public bool Play(string animationName) { return Play(); }
        public void Stop() { isPlaying = false; }
    }

    public class AudioClip : Object
    {
        public float length { get; internal set; }
        private float[] data = new float[0];
        public int samples { get; private set; }
        public int channels { get; private set; }
        public int frequency { get; private set; }

        public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool stream)
        {
            AudioClip c = new AudioClip { samples = lengthSamples, channels = channels, frequency = frequency };
            c.name = name;
            c.data = new float[lengthSamples * channels];
            c.length = (float)lengthSamples / frequency;
            return c;
        }

        public bool GetData(float[] buffer, int offsetSamples)
        {
            Array.Copy(data, offsetSamples * channels, buffer, 0, Math.Min(buffer.Length, data.Length - offsetSamples * channels));
            return true;
        }

        public bool SetData(float[] buffer, int offsetSamples)
        {
            Array.Copy(buffer, 0, data, offsetSamples * channels, Math.Min(buffer.Length, data.Length - offsetSamples * channels));
            return true;
        }
    }

    // Added for RecordSound (with AudioClip's data members): no microphone; Start records the mono Samples a test sets, null while unset.
    public static class Microphone
    {
        public static float[] Samples;
        private static AudioClip recording;
        private static int position;

        public static string[] devices { get { return new string[0]; } }

        public static AudioClip Start(string deviceName, bool loop, int lengthSec, int frequency)
        {
            if (Samples == null) return null;
            recording = AudioClip.Create("Microphone", lengthSec * frequency, 1, frequency, false);
            recording.SetData(Samples, 0);
            position = Math.Min(Samples.Length, recording.samples);
            return recording;
        }

        public static void End(string deviceName) { recording = null; }

        public static bool IsRecording(string deviceName) { return recording != null; }

        public static int GetPosition(string deviceName) { return recording == null ? 0 : position; }
    }

    // Plays nothing: the machine has no sound device; it keeps what it was told.
    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public float volume = 1f;
        public bool mute, loop;
        public bool isPlaying { get; private set; }
        /// <summary>
        /// isPlaying then stays true until Stop, unlike Unity, where it turns false when a
        /// non-looping clip reaches its end.
        /// </summary>
        public void Play() { isPlaying = clip != null; }
        public void Stop() { isPlaying = false; }
        public void PlayOneShot(AudioClip c) { }
    }

    public struct WebCamDevice
    {
        public string name { get; internal set; }
        public bool isFrontFacing { get; internal set; }
    }

    // No camera is attached: the device list is empty and a texture opened on a name shows nothing.
    public class WebCamTexture : Texture
    {
        public static WebCamDevice[] devices { get { return new WebCamDevice[0]; } }
        public bool isPlaying { get; private set; }
        public string deviceName;
        public WebCamTexture(string deviceName, int requestedWidth, int requestedHeight, int requestedFPS)
        {
            this.deviceName = deviceName;
            width = requestedWidth;
            height = requestedHeight;
        }
        public void Play() { isPlaying = true; }
        public void Pause() { isPlaying = false; }
        public void Stop() { isPlaying = false; }
        public Color[] GetPixels() { return new Color[width * height]; }
        public Color[] GetPixels(int x, int y, int blockWidth, int blockHeight) { return new Color[blockWidth * blockHeight]; }
    }

    public static class GUI
    {
        public static void Label(Rect position, string text) { }
    }

    // Android's Java bridge: not there off Android, which the calling code checks through GetRawClass() == 0.
    public class AndroidJavaClass : IDisposable
    {
        public AndroidJavaClass(string className) { }
        public IntPtr GetRawClass() { return IntPtr.Zero; }
        public void CallStatic(string methodName, params object[] args) { }
        public T CallStatic<T>(string methodName, params object[] args) { return default(T); }
        public void Dispose() { }
    }

    public static class AndroidJNI
    {
        public static int AttachCurrentThread() { return -1; }
    }

    [AttributeUsage(AttributeTargets.Field)] public sealed class SerializeField : Attribute { }
    [AttributeUsage(AttributeTargets.Field)] public sealed class HideInInspector : Attribute { }

    [AttributeUsage(AttributeTargets.Class)]
    public sealed class AddComponentMenu : Attribute
    {
        public AddComponentMenu(string menuName) { }
    }

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public sealed class RequireComponent : Attribute
    {
        public Type m_Type0, m_Type1, m_Type2;
        public RequireComponent(Type requiredComponent) { m_Type0 = requiredComponent; }
        public RequireComponent(Type requiredComponent, Type requiredComponent2) { m_Type0 = requiredComponent; m_Type1 = requiredComponent2; }
    }
}
