/*
 * Runs the end-of-game credits. DisplayCredits resets every page, fills the cast page, starts the
 * music and launches a coroutine. That coroutine fades in the background, then cross-fades through
 * the pages in hierarchy order, holding each for its hold time plus the swap time. On the first
 * page it can also play a credit-scroll voice clip and set _voiceOverComplete, which callers poll.
 * A non-blank countdown text swaps the pages for the countdown holder. Disabling stops the
 * sequence, fades the music and resets the camera effects.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using TMPro;

public class CreditsUi : MonoBehaviour
{
    [SerializeField]
    private GameObject _uiHolder;
    [SerializeField]
    private Image _background = null;
    [SerializeField]
    private Image _backgroundFrame = null;
    [SerializeField]
    private CreditsCast _cast = null;
    [SerializeField]
    private GameObject _pagesHolder = null;
    [SerializeField]
    private GameObject _nextGameCountdownHolder;
    [SerializeField]
    private TMP_Text _countdownText;

    private CreditsPage[] _pages = null;

    private bool _voiceOverComplete;
    private bool _countingDown;
    private Graphic[] _countingDownGraphics;

    private void Awake()
    {
        _uiHolder.SetActive(false);
        // true includes inactive children; their hierarchy order sets the order pages are shown.
        _pages = GetComponentsInChildren<CreditsPage>(true);
        for (int i = 0; i < _pages.Length; i++)
            _pages[i].Reset();
        // Both countdown texts are kept so UpdateCountdownText can make them opaque together.
        _countingDownGraphics = new Graphic[2];
        _countingDownGraphics[0] = _nextGameCountdownHolder.GetComponent<TMP_Text>();
        _countingDownGraphics[1] = _countdownText;
    }

    private void OnDisable()
    {
        StopAllCoroutines();
        Singleton<CreditsMusic>.Instance.FadeOut(0.5f);
        Singleton<WtdPostProcessingCamera>.Instance.Reset();
    }

    public void DisplayCredits(List<LeaderboardEntry> entries, float fadeBgTime = 0.3f, bool displayScores = true)
    {
        // The empty string hides the countdown and shows the pages before the new run starts.
        UpdateCountdownText("");
        _voiceOverComplete = false;
        _uiHolder.SetActive(true);
        for (int i = 0; i < _pages.Length; i++)
            _pages[i].Reset();
        _background.SetAlpha(0f);
        _backgroundFrame.SetAlpha(0f);
        gameObject.SetActive(true);
        _cast.UpdateDisplay(entries, displayScores);
        // Calls the private coroutine overload, with displayScores passed as playWinnerVo.
        StartCoroutine(DisplayCredits(fadeBgTime, displayScores));
        Singleton<CreditsMusic>.Instance.Play();
    }

    private IEnumerator FadeOnBackground(float fadeTime)
    {
        float elapsed = 0f;

        while (elapsed <= fadeTime)
        {
            elapsed += Time.deltaTime;
            _background.SetAlpha(Mathf.Lerp(0f, 1f, elapsed / fadeTime));
            _backgroundFrame.SetAlpha(Mathf.Lerp(0f, 1f, elapsed / fadeTime));
            yield return null;
        }
    }

    private IEnumerator DisplayCredits(float fadeBgTime, bool playWinnerVo)
    {
        Singleton<WtdPostProcessingCamera>.Instance.ResetSaturation();
        Singleton<WtdPostProcessingCamera>.Instance.SetCreditsEffects();
        yield return StartCoroutine(FadeOnBackground(fadeBgTime));

        yield return Yielders.Get(0.5f);

        float pageSwapTime = 0.5F;

        for (int i = 0; i < _pages.Length; i++)
        {
            if (i != 0)
                StartCoroutine(_pages[i - 1].FadeText(1f, 0f, pageSwapTime));
            StartCoroutine(_pages[i].FadeText(0f, 1f, pageSwapTime));
            // Example: hold 4 + swap 0.5 = 4.5 s. With the voice on page 0 and a 2 s clip, 4.5 − 2
            // − 1 leaves 1.5 s. A clip over 3.5 s makes waitTime negative and skips the wait loop.
            float waitTime = _pages[i].GetWaitTime() + pageSwapTime;
            if (i == 0 && playWinnerVo)
            {
                yield return Yielders.Get(0.5f);
                var clip = AudioManager.Instance.GetCreditScrollClip();
                waitTime -= clip.length;
                yield return AudioManager.Instance.PlayAudioClipAndWait(clip);
                waitTime -= 1f;
                yield return Yielders.Get(1f);
            }
            // Set on every pass, so without the voice it is already true once page 0 starts fading
            // in.
            _voiceOverComplete = true;

            float elapsed = 0f;

            // After the last page's wait the loop ends with that page still visible.
            while (elapsed <= waitTime)
            {
                elapsed += Time.deltaTime;
                yield return null;
            }
        }
    }

    public bool IsVoiceOverComplete()
    {
        return _voiceOverComplete;
    }

    public void UpdateCountdownText(string text)
    {
        _countdownText.text = text;
        // Whitespace-only text counts as no countdown.
        _countingDown = !string.IsNullOrWhiteSpace(text);
        _pagesHolder.gameObject.SetActive(!_countingDown);
        _nextGameCountdownHolder.gameObject.SetActive(_countingDown);
        if (_countingDown)
            _countingDownGraphics.SetAlpha(1f);
    }
}
