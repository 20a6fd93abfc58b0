// Stand-in for the game engine's value types and services (UnityEngine): colours, vectors, time,
// logging, paths, audio, cameras and textures. It is not the engine.
using System;
using System.IO;

namespace UnityEngine
{
    public struct Color
    {
        public float r, g, b, a;

        public Color(float r, float g, float b, float a = 1f)
        {
            this.r = r;
            this.g = g;
            this.b = b;
            this.a = a;
        }

        public static Color white => new Color(1f, 1f, 1f);
        public static Color grey => new Color(0.5f, 0.5f, 0.5f);
        public static Color clear => new Color(0f, 0f, 0f, 0f);
        /// <summary>
        /// Prints at most two decimals with trailing zeros dropped, so white reads RGBA(1, 1, 1,
        /// 1), where Unity prints a fixed number of decimal places.
        /// </summary>
        public override string ToString() => $"RGBA({r:0.##}, {g:0.##}, {b:0.##}, {a:0.##})";
    }

    public struct Vector2
    {
        public float x, y;

        public Vector2(float x, float y)
        {
            this.x = x;
            this.y = y;
        }

        public static Vector2 Lerp(Vector2 a, Vector2 b, float t) => new Vector2(Mathf.Lerp(a.x, b.x, t), Mathf.Lerp(a.y, b.y, t));
        public override string ToString() => $"({x:0.##}, {y:0.##})";
    }

    public static class Mathf
    {
        public static float Clamp01(float value) => value < 0f ? 0f : value > 1f ? 1f : value;
        public static float Lerp(float a, float b, float t) => a + (b - a) * Clamp01(t);
    }

    public static class Time
    {
        public static float deltaTime { get; internal set; }
        public static float unscaledDeltaTime { get; internal set; }
        public static float time { get; internal set; }
        public static float unscaledTime { get; internal set; }
        public static int frameCount { get; internal set; }
        public static float timeScale { get; set; } = 1f;
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
        public static void LogError(object message) => Console.WriteLine("Error: " + message);
        public static void LogException(Exception exception) => Console.WriteLine("Exception: " + exception);
    }

    public static class Application
    {
        // The StreamingAssets folder that the build copies beside the program.
        public static string streamingAssetsPath => Path.Combine(AppContext.BaseDirectory, "StreamingAssets");
    }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class SerializeField : Attribute { }

    [AttributeUsage(AttributeTargets.Field, AllowMultiple = true)]
    public sealed class HeaderAttribute : Attribute
    {
        public HeaderAttribute(string header) { }
    }

    public class AudioClip : Object
    {
        public float length { get; private set; }

        public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool stream)
        {
            return new AudioClip { name = name, length = (float)lengthSamples / frequency };
        }
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public bool loop;
        public float volume = 1f;
        public Audio.AudioMixerGroup outputAudioMixerGroup;

        public bool isPlaying { get; private set; }
        public float time { get; set; }

        /// <summary>
        /// Plays no sound and ignores volume and the mixer group. Only time and isPlaying are kept,
        /// and time is moved by frame time in EngineTick rather than by an audio clock as in Unity.
        /// </summary>
        public void Play()
        {
            time = 0f;
            isPlaying = clip != null;
        }

        public void Stop() => isPlaying = false;

        internal override void EngineTick(float unscaledDeltaTime)
        {
            if (!isPlaying)
                return;
            time += unscaledDeltaTime;
            if (time < clip.length)
                return;
            if (loop)
                time -= clip.length;
            else
                isPlaying = false;
        }
    }

    public class Camera : Behaviour { }

    public class Canvas : Behaviour { }

    public class Texture : Object
    {
        public int width { get; protected set; }
        public int height { get; protected set; }
    }

    /// <summary>
    /// Holds, in place of pixels, the number of the video frame last drawn into it (-1 when clear).
    /// </summary>
    public class RenderTexture : Texture
    {
        public static RenderTexture active { get; set; }
        public long drawnFrame { get; internal set; } = -1;

        public RenderTexture(int width, int height, int depth)
        {
            this.width = width;
            this.height = height;
        }

        public void Release() => drawnFrame = -1;
    }

    public static class GL
    {
        public static void Clear(bool clearDepth, bool clearColor, Color backgroundColor)
        {
            if (clearColor && RenderTexture.active != null)
                RenderTexture.active.drawnFrame = -1;
        }
    }
}

namespace UnityEngine.Audio
{
    public class AudioMixerGroup : Object { }
}

// Named by a using in the game's code; nothing in it is called.
namespace UnityEngine.Networking
{
    internal static class Placeholder { }
}
