using System.IO;
using UnityEngine;
using UnityEngine.Video;

public static class VideoPlayerHelper
{
    /// <summary>
    /// Puts a VideoPlayer for StreamingAssets/fileName on the holder, drawing into a width x height
    /// render texture called name; it loops only when loop is true.
    /// </summary>
    public static IVideoPlayerWrapper SetupVideoPlayer(GameObject holder, string fileName, string name, int width, int height, bool? loop, VideoAspectRatio aspectRatio)
    {
        var player = holder.AddComponent<VideoPlayer>();
        var audio = holder.AddComponent<AudioSource>();

        player.playOnAwake = false;
        player.source = VideoSource.Url;
        player.url = Path.Combine(Application.streamingAssetsPath, fileName);
        player.renderMode = VideoRenderMode.RenderTexture;
        player.targetTexture = new RenderTexture(width, height, 0) { name = name };
        player.aspectRatio = aspectRatio;
        player.isLooping = loop == true;
        player.audioOutputMode = VideoAudioOutputMode.AudioSource;
        player.SetTargetAudioSource(0, audio);

        return new VideoPlayerWrapper(player, audio);
    }
}
