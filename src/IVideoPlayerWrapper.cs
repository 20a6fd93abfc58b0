using System;
using UnityEngine.Audio;
using UnityEngine.UI;

public interface IVideoPlayerWrapper
{
    /// <summary>
    /// The callback gets this wrapper once the video is prepared.
    /// </summary>
    void Prepare(Action<IVideoPlayerWrapper> callback = null);
    bool IsPrepared();
    void Play(RawImage target, AudioMixerGroup audio = null);
    void SetLoopPointReachedCallback(Action<IVideoPlayerWrapper> callback);
    long GetCurrentFrame();
    void SetCurrentFrame(long frame);
    void Dispose();
}
