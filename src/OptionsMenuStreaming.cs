/*
 * Shows streaming and audience options and writes each toggle straight into the shared game
 * settings. OnEnable loads every toggle from the settings, hides both modals and calls
 * UpdateAvailableOptions. That method swaps the audience-only toggles for the Twitch clip toggle
 * depending on whether Twitch integration is set up. Turning Twitch integration or moderation on
 * disables this menu, the options menu and the menu group while a modal is open. The modal's
 * closing callback refreshes the layout, and its closed callback enables them again.
 */
using UnityEngine;

public class OptionsMenuStreaming : OptionsSubMenu
{
    [SerializeField]
    private MenuButtonToggle _startFromAppOnlyToggle;
    [SerializeField]
    private MenuButtonToggle _hideRoomCodeToggle;
    [SerializeField]
    private MenuButtonToggle _kickInactiveAudience;
    [SerializeField]
    private MenuButtonToggle _allowAudience;
    [SerializeField]
    private MenuButtonToggle _moderation;
    [SerializeField]
    private MenuButtonToggle _requireTwitchLogin;
    [SerializeField]
    private MenuButtonToggle _twitchAudienceIntegration;
    [SerializeField]
    private MenuButtonToggle _twitchPicksNextClip;
    [SerializeField]
    private TwitchIntegrationModal _twitchIntegrationModal;
    [SerializeField]
    private ModerationModal _moderationModal;
    [SerializeField]
    private OptionsMenu _optionsMenu;
    [SerializeField]
    private RectTransform _backRect;

    protected override void Awake()
    {
        base.Awake();

        _startFromAppOnlyToggle.SetOnValueChanged(StartFromAppOnlyValueChanged);
        _hideRoomCodeToggle.SetOnValueChanged(HideRoomCodeValueChanged);
        _kickInactiveAudience.SetOnValueChanged(KickInactiveAudienceValueChanged);
        _allowAudience.SetOnValueChanged(AllowAudienceValueChanged);
        _requireTwitchLogin.SetOnValueChanged(RequireTwitchLoginValueChanged);
        _twitchAudienceIntegration.SetOnValueChanged(TwitchIntegrationValueChanged);
        _twitchPicksNextClip.SetOnValueChanged(TwitchPicksNextClipValueChanged);
        _moderation.SetOnValueChanged(ModerationValueChanged);
    }

    private void OnEnable()
    {
        var settings = SaveDataManager.Instance.GetGameSettings();

        // This toggle is the inverse of allowClientManagement, matching the negation in
        // StartFromAppOnlyValueChanged.
        _startFromAppOnlyToggle.SetValue(!settings.allowClientManagement);
        _hideRoomCodeToggle.SetValue(settings.hideRoomCode);
        _kickInactiveAudience.SetValue(settings.kickInactiveAudienceMembers);
        _allowAudience.SetValue(settings.allowAudience);
        _requireTwitchLogin.SetValue(settings.requireTwitchLogin);
        // This toggle shows the result of TwitchIntegrationSetup(), while its handler writes
        // useTwitchIntegration. The shown state is whatever that method returns for the current
        // settings.
        _twitchAudienceIntegration.SetValue(settings.TwitchIntegrationSetup());
        _twitchPicksNextClip.SetValue(settings.twitchSelectsNextClip);
        _moderation.SetValue(settings.moderationEnabled);

        _twitchIntegrationModal.gameObject.SetActive(false);
        _moderationModal.gameObject.SetActive(false);

        UpdateAvailableOptions();
    }

    /// <summary>
    /// Hides both modals when the menu is prepared, as well as in OnEnable.
    /// </summary>
    public override void PrepareForOpening(int selected = 0)
    {
        base.PrepareForOpening(selected);

        _twitchIntegrationModal.gameObject.SetActive(false);
        _moderationModal.gameObject.SetActive(false);
    }

    /// <summary>
    /// With Twitch set up, the allow-audience and kick-inactive toggles are hidden, the Twitch clip
    /// toggle is shown, and the back button sits at y -280. Otherwise it is the reverse, with the
    /// back button at y -360. _menuGroup.StoreButtons runs after the set of active toggles changes.
    /// </summary>
    private void UpdateAvailableOptions()
    {
        var pos = _backRect.anchoredPosition;
        
        if(SaveDataManager.Instance.GetGameSettings().TwitchIntegrationSetup())
        {
            pos.y = -280f;
            _allowAudience.gameObject.SetActive(false);
            _kickInactiveAudience.gameObject.SetActive(false);
            _twitchPicksNextClip.gameObject.SetActive(true);
        }
        else
        {
            pos.y = -360f;
            _allowAudience.gameObject.SetActive(true);
            _kickInactiveAudience.gameObject.SetActive(true);
            _twitchPicksNextClip.gameObject.SetActive(false);
        }

        _backRect.anchoredPosition = pos;
        _menuGroup.StoreButtons(true);
    }

    private void HideRoomCodeValueChanged(bool value)
    {
        SaveDataManager.Instance.GetGameSettings().hideRoomCode = value;
    }

    private void StartFromAppOnlyValueChanged(bool value)
    {
        SaveDataManager.Instance.GetGameSettings().allowClientManagement = !value;
    }

    private void AllowAudienceValueChanged(bool value)
    {
        SaveDataManager.Instance.GetGameSettings().allowAudience = value;
    }

    private void RequireTwitchLoginValueChanged(bool value)
    {
        SaveDataManager.Instance.GetGameSettings().requireTwitchLogin = value;
    }

    private void KickInactiveAudienceValueChanged(bool value)
    {
        SaveDataManager.Instance.GetGameSettings().kickInactiveAudienceMembers = value;
    }

    private void TwitchPicksNextClipValueChanged(bool value)
    {
        SaveDataManager.Instance.GetGameSettings().twitchSelectsNextClip = value;
    }

    private void TwitchIntegrationValueChanged(bool value)
    {
        SaveDataManager.Instance.GetGameSettings().useTwitchIntegration = value;
        // Only switching on opens the modal. Switching off just stores the flag and refreshes the
        // layout.
        if (value)
        {
            _optionsMenu.enabled = false;
            _menuGroup.enabled = false;
            // Disabling this component here means that setting enabled = true in
            // OnTwitchModalClosed makes Unity call OnEnable again. That reloads every toggle from
            // the settings and hides the modals.
            enabled = false;
            _twitchIntegrationModal.Display(OnTwitchModalClosing, OnTwitchModalClosed);
        }

        UpdateAvailableOptions();
    }

    private void ModerationValueChanged(bool value)
    {
        SaveDataManager.Instance.GetGameSettings().moderationEnabled = value;
        if (value)
        {
            _optionsMenu.enabled = false;
            _menuGroup.enabled = false;
            enabled = false;
            // Moderation reuses the Twitch modal callbacks, so closing either modal runs the same
            // layout refresh and re-enabling.
            _moderationModal.Display(OnTwitchModalClosing, OnTwitchModalClosed);
        }

        UpdateAvailableOptions();
    }

    private void OnTwitchModalClosing()
    {
        UpdateAvailableOptions();
    }

    /// <summary>
    /// This component is re-enabled first, which triggers OnEnable, and then the options menu and
    /// menu group.
    /// </summary>
    private void OnTwitchModalClosed()
    {
        enabled = true;
        _optionsMenu.enabled = true;
        _menuGroup.enabled = true;
    }
}
