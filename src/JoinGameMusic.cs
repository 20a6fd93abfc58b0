using UnityEngine;

/// <summary>
/// The join screen's music, with a drum-and-bass layer brought in when the game starts.
/// </summary>
public class JoinGameMusic : Singleton<JoinGameMusic>
{
    [SerializeField]
    private AudioSource _music;
    [SerializeField]
    private AudioSource _drumAndBass;

    public void TransitionToDrumAndBass()
    {
        _drumAndBass.volume = 1f;
        _drumAndBass.Play();
    }

    public void Stop()
    {
        StopAllCoroutines();
        _music.Stop();
        _drumAndBass.Stop();
    }

    public void FadeOut(float seconds)
    {
        StopAllCoroutines();
        StartCoroutine(new AudioSource[] { _music, _drumAndBass }.FadeOut(seconds));
    }
}
