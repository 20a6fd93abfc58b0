/*
 * Plays the credits music and fades it out; each call first stops a running fade, so Play always
 * starts again at full volume.
 */
using UnityEngine;

public class CreditsMusic : Singleton<CreditsMusic>
{
    [SerializeField]
    private AudioSource _music;

    public void Play()
    {
        StopAllCoroutines();
        _music.volume = 1f;
        _music.Play();
    }

    public void FadeOut(float seconds)
    {
        StopAllCoroutines();
        StartCoroutine(new AudioSource[] { _music }.FadeOut(seconds));
    }
}
