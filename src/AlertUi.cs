/*
 * Shows a modal alert that slides a panel in from off-screen over a darkening overlay, with header
 * text, body text and buttons chosen by an AlertType. Open records the type and callback, fills
 * the texts and starts OpenRoutine. Only when that slide-in ends does _canConfirm become true, so
 * presses made before then are ignored. ProfileSignedOut and ControllerPairingChanged alerts also
 * call LocalPlayWebPauseGame.CheckPause and hide its object. Close restores that object at once
 * for those two types, and at the end of CloseRoutine for the others. Instance finds the component
 * lazily, and Awake destroys any second copy.
 */
using System;
using System.Collections;
using UnityEngine;
using UnityEngine.UI;
using TMPro;

public class AlertUi : MonoBehaviour
{
    public enum AlertType
    {
        None,
        Disconnected,
        CouldNotConnect,
        SwitchAccountProblem,
        SwitchTokenError,
        ProfileSignedOut,
        ControllerPairingChanged,
        WhatsNew
    }

    /// <summary>
    /// Set by Open and invoked only by Confirmed, after Close; the Yes and No handlers never call
    /// it.
    /// </summary>
    private OnConfirmCallback _onConfirm = null;

    public delegate void OnConfirmCallback();

    /// <summary>
    /// anchoredPosition y values: the panel sits at 0 when shown, starts the slide-in from 870 and
    /// ends the slide-out there.
    /// </summary>
    private const float _onScreenY = 0f;
    private const float _offScreenY = 870f;

    /// <summary>
    /// Seconds for both slides, measured with Time.unscaledDeltaTime, so they still run while
    /// timeScale is 0.
    /// </summary>
    private const float _animationTime = 0.3f;
    private const float OVERLAY_MAX_ALPHA = 0.85f;

    public const int WHATS_NEW_VERSION = 1;

    private static AlertUi _instance = null;

    /// <summary>
    /// Searches the scene only while _instance is null, so it returns null until an AlertUi exists.
    /// </summary>
    public static AlertUi Instance
    {
        get
        {
            if (_instance == null)
                _instance = FindObjectOfType<AlertUi>();
            return _instance;
        }
    }

    [SerializeField]
    private GameObject _ui;

    [SerializeField]
    private Image _overlay;

    [SerializeField]
    private RectTransform _alert;

    [SerializeField]
    private TMP_Text _headerText;

    [SerializeField]
    private TMP_Text _alertText;

    [SerializeField]
    private MenuButtonGroup _confirmButtonGroup;
    [SerializeField]
    private MenuButtonGroup _yesNoButtonGroup;

    private bool _canConfirm = false;

    private AlertType _currentAlertType;
    private bool _isOpen;

    private void Awake()
    {
        // If the Instance getter already found this object, _instance == this and it survives;
        // only a different, later copy is destroyed.
        if (_instance != null && _instance != this)
        {
            Destroy(gameObject);
            return;
        }

        _instance = this;
        _ui.SetActive(false);
    }

    private void Update()
    {
        if (!_canConfirm)
            return;
    }

    /// <summary>
    /// None and SwitchTokenError have no case and get the generic error header.
    /// </summary>
    private string GetHeaderMessage(AlertType type)
    {
        switch (type)
        {
            case AlertType.CouldNotConnect:
                return "Не удаётся подключиться!";
            case AlertType.Disconnected:
                return "Отключено!";
            case AlertType.SwitchAccountProblem:
                return "Проблема с учётной записью!";
            case AlertType.ProfileSignedOut:
                return "Ошибка профиля!";
            case AlertType.ControllerPairingChanged:
                return "Контроллер изменён!";
            case AlertType.WhatsNew:
                return "Чего нового - версия 1.4!";
        }

        return "Ошибка!";
    }
    /// <summary>
    /// ProfileSignedOut, SwitchTokenError and None get the generic body, so ProfileSignedOut shows
    /// its own header above generic text.
    /// </summary>
    private string GetBodyMessage(AlertType type)
    {
        switch (type)
        {
            case AlertType.CouldNotConnect:
                return "Потеряно соединение с сервером. Пожалуйста, проверьте настройки Интернета и повторите попытку.";
            case AlertType.Disconnected:
                return "Потеряно соединение с сервером. Пожалуйста, проверьте настройки Интернета и повторите попытку.";
            case AlertType.SwitchAccountProblem:
                return "Возникла проблема с учётной записью, ей не удалось подключиться к серверу. Проверьте настройки учётной записи и повторите попытку.";
            case AlertType.ControllerPairingChanged:
                return "Ваш контроллер был сопряжён с другим профилем. Продолжать играть с предыдущим профилем?";
            case AlertType.WhatsNew:
                return "- Twitch Audience Voting Option\n- Single & Two Player Modes\n-Additional TTS Language Options\n- Now up to 12 Audience Members";
        }

        return "Ошибка!";
    }
    private void UpdateDisplayedButtonGroup(AlertType type)
    {
        // Only this type shows the yes/no pair, with index 0 selected; every other type shows the
        // single confirm group.
        if (type == AlertType.ControllerPairingChanged)
        {
            _confirmButtonGroup.gameObject.SetActive(false);
            _yesNoButtonGroup.gameObject.SetActive(true);
            _yesNoButtonGroup.UpdateSelected(0);
            return;
        }

        _confirmButtonGroup.gameObject.SetActive(true);
        _yesNoButtonGroup.gameObject.SetActive(false);
    }

    /// <summary>
    /// Re-opening the type already open is ignored. A different type replaces the texts and
    /// callback and restarts the slide-in from off-screen.
    /// </summary>
    public void Open(AlertType type, OnConfirmCallback callback)
    {
        if (_isOpen && _currentAlertType == type)
            return;

        _isOpen = true;
        _currentAlertType = type;
        _onConfirm = callback;

        _headerText.text = GetHeaderMessage(type);
        _alertText.text = GetBodyMessage(type);
        UpdateDisplayedButtonGroup(type);

        // Cancels a running open or close slide so two routines never write the position and alpha
        // in the same frame.
        StopAllCoroutines();
        StartCoroutine(OpenRoutine());
        // Must run after _currentAlertType is set, because CheckNeedPause reads it.
        CheckNeedPause();
    }

    private void CheckNeedPause()
    {
        if (!CurrentAlertPausesGame())
            return;

        LocalPlayWebPauseGame.CheckPause();
        LocalPlayWebPauseGame.Instance.gameObject.SetActive(false);
    }

    private bool CurrentAlertPausesGame()
    {
        switch (_currentAlertType)
        {
            case AlertType.ProfileSignedOut:
            case AlertType.ControllerPairingChanged:
                return true;
        }

        return false;
    }

    private IEnumerator OpenRoutine()
    {
        var elapsed = 0f;
        var start = new Vector2(0f, _offScreenY);
        var end = new Vector2(0f, _onScreenY);

        // Resets to the hidden pose before activating, so a re-open always slides from the top.
        _alert.anchoredPosition = start;
        _overlay.SetAlpha(0f);
        _ui.SetActive(true);

        while (elapsed <= _animationTime)
        {
            elapsed += Time.unscaledDeltaTime;
            // Vector2.Lerp clamps t to 1. At 0.1 s, t = 0.333, so y = 870 → 290 and alpha ≈ 0.28;
            // the last frame lands exactly on y = 0 and alpha 0.85.
            _alert.anchoredPosition = Vector2.Lerp(start, end, elapsed / _animationTime);
            _overlay.SetAlpha(Mathf.Lerp(0f, OVERLAY_MAX_ALPHA, elapsed / _animationTime));
            yield return null;
        }

        // The only place input is enabled.
        _canConfirm = true;
    }

    public void Confirmed()
    {
        if (!_canConfirm)
            return;

        // A ProfileSignedOut alert cannot be dismissed through this handler.
        if (_currentAlertType == AlertType.ProfileSignedOut)
            return;

        // Close runs before the callback. If the callback opens another alert, Open's
        // StopAllCoroutines cancels CloseRoutine and its own slide-in takes over.
        Close();

        _onConfirm?.Invoke();
    }

    public void YesButtonClicked()
    {
        // Yes and No do the same thing: each only closes, and only for ControllerPairingChanged.
        if(!_canConfirm || _currentAlertType != AlertType.ControllerPairingChanged)
            return;

        Close();
    }

    public void NoButtonClicked()
    {
        if (!_canConfirm || _currentAlertType != AlertType.ControllerPairingChanged)
            return;

        Close();
    }

    public void Close()
    {
        // The sound plays on every call, even when no alert is open.
        AudioManager.Instance.PlayUiSfx(AudioManager.UiSfx.MenuSelect);
        _isOpen = false;
        _canConfirm = false;
        StopAllCoroutines();
        // Pausing types hide instantly with no animation. The early return leaves
        // _currentAlertType unchanged, but a later Open of that type still proceeds because
        // _isOpen is false.
        if (CurrentAlertPausesGame())
        {
            _ui.SetActive(false);
            _overlay.SetAlpha(0f);
            _alert.anchoredPosition = new Vector2(0f, _offScreenY);
            LocalPlayWebPauseGame.Instance.gameObject.SetActive(true);
            return;
        }
        else
            StartCoroutine(CloseRoutine());
        _currentAlertType = AlertType.None;
    }

    // Fade out
    private IEnumerator CloseRoutine()
    {
        // Mirrors OpenRoutine, moving y from 0 to 870 and the overlay from 0.85 to 0.
        var elapsed = 0f;
        var end = new Vector2(0f, _offScreenY);
        var start = new Vector2(0f, _onScreenY);

        _alert.anchoredPosition = start;
        _overlay.SetAlpha(1f);
        _ui.SetActive(true);

        while (elapsed <= _animationTime)
        {
            elapsed += Time.unscaledDeltaTime;
            _alert.anchoredPosition = Vector2.Lerp(start, end, elapsed / _animationTime);
            _overlay.SetAlpha(Mathf.Lerp(OVERLAY_MAX_ALPHA, 0f, elapsed / _animationTime));
            yield return null;
        }

        // Runs only after a full slide-out. It re-enables the pause object even for alerts that
        // never hid it.
        _ui.SetActive(false);
        LocalPlayWebPauseGame.Instance.gameObject.SetActive(true);
    }
}
