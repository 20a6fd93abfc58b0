/*
 * Adapts one VideoPlayer and its AudioSource to IVideoPlayerWrapper. The constructor hooks the
 * player's prepare and loop events once; Prepare and SetLoopPointReachedCallback only swap the
 * stored callbacks those hooks call, so the latest setting wins. Play points a RawImage at the
 * player's render texture, and Dispose tears the pair down.
 */
using System;
using UnityEngine;
using UnityEngine.Audio;
using UnityEngine.UI;
using UnityEngine.Video;

/// <summary>
/// Wraps the engine's VideoPlayer and the AudioSource that plays its sound.
/// </summary>
public class VideoPlayerWrapper : IVideoPlayerWrapper
{
    private readonly VideoPlayer _player;
    private readonly AudioSource _audio;
    private Action<IVideoPlayerWrapper> _prepared;
    private Action<IVideoPlayerWrapper> _loopPointReached;

    public VideoPlayerWrapper(VideoPlayer player, AudioSource audio)
    {
        _player = player;
        _audio = audio;
        // The engine events pass the VideoPlayer; these handlers pass this wrapper instead, and do
        // nothing while no callback is stored.
        _player.prepareCompleted += source => _prepared?.Invoke(this);
        _player.loopPointReached += source => _loopPointReached?.Invoke(this);
    }

    public void Prepare(Action<IVideoPlayerWrapper> callback = null)
    {
        // A later Prepare replaces the earlier callback, and the default null leaves preparation
        // without a report.
        _prepared = callback;
        _player.Prepare();
    }

    public bool IsPrepared()
    {
        return _player.isPrepared;
    }

    public void Play(RawImage target, AudioMixerGroup audio = null)
    {
        target.texture = _player.targetTexture;
        // A null group clears any earlier routing, so the sound goes straight to the audio
        // listener.
        _audio.outputAudioMixerGroup = audio;
        _player.Play();
    }

    public void SetLoopPointReachedCallback(Action<IVideoPlayerWrapper> callback)
    {
        _loopPointReached = callback;
    }

    public long GetCurrentFrame()
    {
        return _player.frame;
    }

    public void SetCurrentFrame(long frame)
    {
        _player.frame = frame;
    }

    /// <summary>
    /// Stops the video and removes the player and its sound from their holder.
    /// </summary>
    public void Dispose()
    {
        _player.Stop();
        // Release frees the texture's GPU memory but does not destroy the RenderTexture object
        // itself.
        _player.targetTexture.Release();
        // Destroying the components leaves the holder GameObject in place.
        UnityEngine.Object.Destroy(_player);
        UnityEngine.Object.Destroy(_audio);
    }
}
