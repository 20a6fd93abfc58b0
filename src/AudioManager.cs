using System.Collections;
using UnityEngine;
using UnityEngine.Audio;

/// <summary>
/// Plays the front end's interface sounds, voice-overs and stings on the sources set in the scene.
/// </summary>
public class AudioManager : Singleton<AudioManager>
{
    public enum UiSfx
    {
        MenuSelect,
        CountdownBeepHigh
    }

    /// <summary>
    /// A typed keyword, the caption shown for it and the clips it may play.
    /// </summary>
    public class SfxReplacement
    {
        public string keyword;
        public string caption;
        public AudioClip[] clips;

        public SfxReplacement(string keyword, string caption, AudioClip clip) : this(keyword, caption, new AudioClip[] { clip })
        {
        }

        public SfxReplacement(string keyword, string caption, AudioClip[] clips)
        {
            this.keyword = keyword;
            this.caption = caption;
            this.clips = clips;
        }
    }

    [SerializeField]
    private AudioSource _uiSfxSource;
    [SerializeField]
    private AudioSource _voiceOverSource;
    [SerializeField]
    private AudioSource _stingSource;
    [SerializeField]
    private AudioMixerGroup _sfxMixerGroup;

    [Header("Clips")]
    [SerializeField]
    private AudioClip _menuSelect;
    [SerializeField]
    private AudioClip _countdownBeepHigh;
    [SerializeField]
    private AudioClip _creditScroll;
    [SerializeField]
    private AudioClip _newGameSamePlayers;
    [SerializeField]
    private AudioClip _roundSting;
    [SerializeField]
    private AudioClip _instructions;

    public void PlayUiSfx(UiSfx sfx)
    {
        Play(_uiSfxSource, sfx == UiSfx.MenuSelect ? _menuSelect : _countdownBeepHigh);
    }

    public void PlayVoiceOver(AudioClip clip)
    {
        Play(_voiceOverSource, clip);
    }

    /// <summary>
    /// Plays the clip as voice-over; a coroutine that yields the result waits until it has ended.
    /// </summary>
    public IEnumerator PlayAudioClipAndWait(AudioClip clip)
    {
        PlayVoiceOver(clip);
        while (_voiceOverSource.isPlaying)
            yield return null;
    }

    public AudioClip GetCreditScrollClip()
    {
        return _creditScroll;
    }

    public AudioClip GetNewGameSamePlayersClip()
    {
        return _newGameSamePlayers;
    }

    public AudioSource PlayRoundSting()
    {
        return Play(_stingSource, _roundSting);
    }

    public AudioSource PlayInstructions()
    {
        return Play(_voiceOverSource, _instructions);
    }

    public AudioMixerGroup GetSfxMixerGroup()
    {
        return _sfxMixerGroup;
    }

    private static AudioSource Play(AudioSource source, AudioClip clip)
    {
        source.clip = clip;
        source.Play();
        return source;
    }
}
