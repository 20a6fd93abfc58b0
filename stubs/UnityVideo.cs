// Stand-in for the game engine's video player (UnityEngine.Video). It reads the frame count and
// rate of the MP4 file at its url and moves frames with time; it decodes no pictures and instead
// writes the number of the shown frame into its target RenderTexture.
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace UnityEngine.Video
{
    public enum VideoAspectRatio { NoScaling, FitVertically, FitHorizontally, FitInside, FitOutside, Stretch }

    public enum VideoRenderMode { CameraFarPlane, CameraNearPlane, RenderTexture, MaterialOverride, APIOnly }

    public enum VideoAudioOutputMode { None, AudioSource, Direct, APIOnly }

    public enum VideoSource { VideoClip, Url }

    public class VideoPlayer : Behaviour
    {
        public delegate void EventHandler(VideoPlayer source);

        public event EventHandler prepareCompleted;
        public event EventHandler loopPointReached;

        public VideoSource source;
        public string url;
        public bool isLooping;
        /// <summary>
        /// Never read here, so the player starts only on Play, where Unity begins playback by
        /// itself when this is set.
        /// </summary>
        public bool playOnAwake = true;
        public VideoRenderMode renderMode;
        public RenderTexture targetTexture;
        public VideoAspectRatio aspectRatio;
        public VideoAudioOutputMode audioOutputMode;

        private bool _preparing;
        private double _time;
        private string _handler;
        private uint _timeScale;
        private ulong _samples, _duration;

        public bool isPrepared { get; private set; }
        public bool isPlaying { get; private set; }
        public ulong frameCount { get; private set; }
        public float frameRate { get; private set; }
        public AudioSource targetAudioSource { get; private set; }

        public long frame
        {
            get => isPrepared ? System.Math.Min((long)(_time * frameRate + 1e-6), (long)frameCount - 1) : -1;
            set => _time = value / (double)frameRate;
        }

        public void SetTargetAudioSource(ushort trackIndex, AudioSource source) => targetAudioSource = source;

        /// <summary>
        /// Preparation finishes on the next EngineTick by reading the whole file at once, where
        /// Unity prepares asynchronously.
        /// </summary>
        public void Prepare() => _preparing = !isPrepared;

        public void Play()
        {
            Prepare();
            isPlaying = true;
        }

        public void Stop()
        {
            isPlaying = false;
            _time = 0;
        }

        internal override void EngineTick(float unscaledDeltaTime)
        {
            if (_preparing)
            {
                _preparing = false;
                isPrepared = Load();
                if (isPrepared)
                    prepareCompleted?.Invoke(this);
                return;
            }
            if (!isPlaying || !isPrepared)
                return;
            _time += unscaledDeltaTime;
            if (_time * frameRate >= frameCount)
            {
                loopPointReached?.Invoke(this);
                if (isLooping)
                    _time -= frameCount / (double)frameRate;
                else
                    isPlaying = false;
            }
            // Written whatever renderMode is set, where Unity fills targetTexture only in
            // RenderTexture mode.
            if (targetTexture != null)
                targetTexture.drawnFrame = frame;
        }

        private bool Load()
        {
            if (!File.Exists(url))
            {
                Debug.LogError("VideoPlayer cannot prepare " + url + ": the file is missing");
                return false;
            }
            var data = File.ReadAllBytes(url);
            if (FindVideoTrack(data, 0, data.Length))
                return true;
            Debug.LogError("VideoPlayer cannot prepare " + url + ": no video track");
            return false;
        }

        private bool FindVideoTrack(byte[] d, int start, int end)
        {
            foreach (var (type, body, boxEnd) in Boxes(d, start, end))
                if (type == "moov" && FindVideoTrack(d, body, boxEnd) || type == "trak" && ReadTrack(d, body, boxEnd))
                    return true;
            return false;
        }

        private bool ReadTrack(byte[] d, int start, int end)
        {
            _handler = null;
            _timeScale = 0;
            _samples = _duration = 0;
            ReadMedia(d, start, end);
            if (_handler != "vide" || _timeScale == 0 || _samples == 0 || _duration == 0)
                return false;
            frameCount = _samples;
            frameRate = (float)(_samples * (double)_timeScale / _duration);
            return true;
        }

        // The handler says which kind of track it is, the media header gives the time scale, and
        // the sample table's time-to-sample entries give the frames and their durations.
        private void ReadMedia(byte[] d, int start, int end)
        {
            foreach (var (type, body, boxEnd) in Boxes(d, start, end))
                switch (type)
                {
                    case "mdia":
                    case "minf":
                    case "stbl":
                        ReadMedia(d, body, boxEnd);
                        break;
                    case "hdlr":
                        _handler = Encoding.ASCII.GetString(d, body + 8, 4);
                        break;
                    case "mdhd":
                        _timeScale = BigEndian(d, body + (d[body] == 1 ? 20 : 12));
                        break;
                    case "stts":
                        for (int i = 0, n = (int)BigEndian(d, body + 4); i < n; i++)
                        {
                            var count = BigEndian(d, body + 8 + 8 * i);
                            _samples += count;
                            _duration += (ulong)count * BigEndian(d, body + 12 + 8 * i);
                        }
                        break;
                }
        }

        private static IEnumerable<(string, int, int)> Boxes(byte[] d, int start, int end)
        {
            for (int pos = start; pos + 8 <= end;)
            {
                long size = BigEndian(d, pos);
                var header = 8;
                if (size == 1)
                {
                    size = (long)BigEndian(d, pos + 8) << 32 | BigEndian(d, pos + 12);
                    header = 16;
                }
                else if (size == 0)
                    size = end - pos;
                if (size < header || pos + size > end)
                    yield break;
                yield return (Encoding.ASCII.GetString(d, pos + 4, 4), pos + header, (int)(pos + size));
                pos += (int)size;
            }
        }

        private static uint BigEndian(byte[] d, int i) => (uint)(d[i] << 24 | d[i + 1] << 16 | d[i + 2] << 8 | d[i + 3]);
    }
}
