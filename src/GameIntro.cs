/*
 * Plays the intro video before the first round and reports when that round may begin. ShowIntro
 * resets the flags, builds a player on a new child holder and starts DoTheIntro. With instructions
 * it plays from the start, beside the instruction audio, until frame 412, or jumps to 424 on skip.
 * Without them it seeks straight to 424 for a new game with the same players. Either path advances
 * the round state and plays the round sting once. The loop-point callback sets _introComplete,
 * after which CanStartFirstRound returns true.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Video;

public class GameIntro : MonoBehaviour
{
    public delegate void NewGameSamePlayersIntroStarted();
    private NewGameSamePlayersIntroStarted _newGameSamePlayersIntroStarted;

    /// <summary>
    /// Frame where the zoom starts; the no-instructions path seeks here, and so does a skip.
    /// </summary>
    private const int _zoomInFrame = 424;
    private const int _fadeOutFrame = 412;

    [SerializeField]
    private RawImage _videoPlaybackTarget = null;

    /// <summary>
    /// Read only inside the instruction wait loop, so skipping after frame 412 has no effect.
    /// </summary>
    private bool _skipIntro;
    private bool _canStartFirstRound;
    private bool _introComplete;
    private IVideoPlayerWrapper _videoPlayer;
    private GameObject _videoPlayerHolder;

    private void Awake()
    {
        _videoPlaybackTarget.gameObject.SetActive(false);
    }

    private void OnDisable()
    {
        DisposeVideoPlayer();
    }

    public void DisposeVideoPlayer()
    {
        if (_videoPlayer == null)
            return;

        _videoPlaybackTarget.gameObject.SetActive(false);
		_videoPlayer.Dispose ();
        _videoPlayer = null;

        // The holder is destroyed only when a player existed, since the method returns early
        // otherwise.
        if (_videoPlayerHolder == null)
            return;

        Destroy(_videoPlayerHolder);
        _videoPlayerHolder = null;
    }

    public void SetupVideoPlayer()
    {
        if (_videoPlayer != null)
            return;

        _videoPlayerHolder = VideoPlayerHolder.Instance.GetNewChildHolder().gameObject;
        _videoPlayer = VideoPlayerHelper.SetupVideoPlayer(_videoPlayerHolder, "Game-Intro.mp4", "UiVideo", 1920, 1080, null, VideoAspectRatio.FitInside);
        // The callback is registered before Prepare, so the loop point reliably sets
        // _introComplete.
        _videoPlayer.SetLoopPointReachedCallback(IntroVideoComplete);
        _videoPlayer.Prepare();
    }

    public void SetupCallBack(NewGameSamePlayersIntroStarted newGameSamePlayers)
    {
        _newGameSamePlayersIntroStarted = newGameSamePlayers;
    }

    public void ShowIntro(bool includeInstructions = true)
    {
        Singleton<LocalPlayWebPlayerList>.Instance.Clear();

        _canStartFirstRound = false;
        _introComplete = false;
        _skipIntro = false;

        SetupVideoPlayer();
        PlayIntroVideo(includeInstructions);
    }

    public void SkipIntro()
    {
        _skipIntro = true;
    }

    private void PlayIntroVideo(bool includeInstructions = true)
    {
        StartCoroutine(DoTheIntro(includeInstructions));
    }

    private IEnumerator DoTheIntro(bool includeInstructions = true)
    {
        // Needs the player from SetupVideoPlayer; waits until it has prepared.
        while (!_videoPlayer.IsPrepared())
            yield return null;

        AudioSource roundSting = null;

        _videoPlaybackTarget.SetAlpha(0f);
        _videoPlaybackTarget.gameObject.SetActive(true);
        _videoPlayer.Play(_videoPlaybackTarget, AudioManager.Instance.GetSfxMixerGroup());

        if (!includeInstructions)
        {
            _videoPlayer.SetCurrentFrame(_zoomInFrame);
        }
        else
        {
            Singleton<JoinGameMusic>.Instance.TransitionToDrumAndBass();
        }

        // Same-players path: advance the round and stop the music at once. Wait past frame 424,
        // then notify, play the voice-over and take the sting, so the later sting block is
        // skipped.
        if (!includeInstructions)
        {
            PunCallbackSingleton<LocalPlayWebGameManager>.Instance.SetNextRoundState();
            Singleton<JoinGameMusic>.Instance.Stop();
            while (_videoPlayer.GetCurrentFrame() <= _zoomInFrame)
                yield return null;

            if (_newGameSamePlayersIntroStarted != null)
                _newGameSamePlayersIntroStarted.Invoke();
            _videoPlaybackTarget.SetAlpha(1f);
            AudioManager.Instance.PlayVoiceOver(AudioManager.Instance.GetNewGameSamePlayersClip());
            roundSting = AudioManager.Instance.PlayRoundSting();
        }

        // On the instructions path the video was transparent until here.
        _videoPlaybackTarget.SetAlpha(1f);

        AudioSource instructions = includeInstructions ? AudioManager.Instance.PlayInstructions() : null;
        // On the no-instructions path the frame is already past 412, so this loop exits
        // immediately.
        while (_videoPlayer.GetCurrentFrame() < _fadeOutFrame)
        {
            if (_skipIntro)
            {
                // Any exception from stopping the instructions is swallowed, so the skip still
                // seeks.
                try
                {
                    if(instructions != null)
                        instructions.Stop();
                }
                catch (Exception) { }
                _videoPlayer.SetCurrentFrame(_zoomInFrame);
                break;
            }
            yield return null;
        }

        Singleton<JoinGameMusic>.Instance.FadeOut(1f);
        while (_videoPlayer.GetCurrentFrame() < _zoomInFrame)
            yield return null;
        // Only the instructions path reaches here without a sting.
        if (roundSting == null)
        {
            PunCallbackSingleton<LocalPlayWebGameManager>.Instance.SetNextRoundState();
            roundSting = AudioManager.Instance.PlayRoundSting();
        }
        yield return null;
        // Waits for the loop-point callback before enabling the first round.
        while (!_introComplete)
            yield return null;

        AudioManager.Instance.PlayUiSfx(AudioManager.UiSfx.CountdownBeepHigh);
        _canStartFirstRound = true;
    }

    private void IntroVideoComplete(IVideoPlayerWrapper player = null)
    {
        _introComplete = true;
    }

    public bool CanStartFirstRound()
    {
        return _canStartFirstRound;
    }

    public void Hide()
    {
        _videoPlaybackTarget.gameObject.SetActive(false);
        _videoPlaybackTarget.ClearRenderTexture();
        DisposeVideoPlayer();
    }
}
