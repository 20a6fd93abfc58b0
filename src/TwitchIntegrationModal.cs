using TMPro;
using UnityEngine;

/// <summary>
/// The moderation modal's twin for Twitch integration; closing it first takes the typed channel.
/// </summary>
public class TwitchIntegrationModal : ModerationModal
{
    [SerializeField]
    private TMP_InputField _channelInput;

    public override void Close()
    {
        SaveDataManager.Instance.GetGameSettings().twitchChannel = _channelInput.text.Trim();
        base.Close();
    }
}
