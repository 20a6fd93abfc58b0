/*
 * Drives the options pages through clicks and checks what each control shows and what it writes
 * into GameSettings. The Gameplay and Loadout pages edit the same fields. The Streaming page opens
 * modals that lock the menu until they close. The pause menu's top level greys out game settings.
 * Value reads a control's child Value label.
 */
using TMPro;
using UnityEngine;
using Xunit;

public class OptionsTests : SceneTest
{
    private static GameSettings Settings => SaveDataManager.Instance.GetGameSettings();
    private static OptionsMenu Menu => Get<OptionsMenu>("Options");

    private static void Open(string page) => Menu.OpenMenu(Get<OptionsSubMenu>("Options/" + page));
    private static void Click(string path) => Get<MenuButton>(path).Click();
    private static string Value(string path) => Get<TMP_Text>(path + "/Value").text;

    [Fact]
    public void GameplayPageShowsAndWritesEachSetting()
    {
        // 50 is not one of the page's choices. It shows as 30, and one click gives 45, the same as
        // a click from 30.
        Settings.enterDubTime = 50;
        Open("Gameplay");
        Assert.Equal("5", Value("Options/Gameplay/Rounds"));
        Assert.Equal("30", Value("Options/Gameplay/DubTime"));
        Assert.Equal("30", Value("Options/Gameplay/VoteTime"));
        Assert.Equal("СРЕД.", Value("Options/Gameplay/BadWordFilter"));
        Assert.Equal("ВКЛ", Value("Options/Gameplay/NegativeVo"));
        Assert.Equal("ВЫКЛ", Value("Options/Gameplay/RepeatClip"));

        // One click each: rounds go 5 to 6, vote time 30 to 45, the filter from moderate to
        // strict, and negative VO from on to off. The remaining toggles go from off to on.
        foreach (var control in new[] { "Rounds", "DubTime", "VoteTime", "BadWordFilter", "NegativeVo", "RepeatClip", "Delay", "RankedVoting", "ProgressiveScoring" })
            Click("Options/Gameplay/" + control);
        Assert.Equal((6, 45, 45, ProfanityFilterType.Strict), (Settings.numberOfRounds, Settings.enterDubTime, Settings.voteTime, Settings.profanityFilterType));
        Assert.Equal((false, true, true, true, true), (Settings.negativeVo, Settings.repeatClip, Settings.delayBetweenDubs, Settings.allowRankedVoting, Settings.progressiveScoring));
        Assert.Equal("2x", Value("Options/Gameplay/RepeatClip"));
        Assert.Equal("2с.", Value("Options/Gameplay/Delay"));

        // After strict, the filter wraps around to none.
        Click("Options/Gameplay/BadWordFilter");
        Assert.Equal(ProfanityFilterType.None, Settings.profanityFilterType);
        Assert.Equal("НЕТ", Value("Options/Gameplay/BadWordFilter"));
        // Rounds 10 is at the top of the range, so the next click wraps it to 3.
        Settings.numberOfRounds = 10;
        Open("Gameplay");
        Click("Options/Gameplay/Rounds");
        Assert.Equal(3, Settings.numberOfRounds);
    }

    [Fact]
    public void LoadoutPageSharesTheGameplaySettings()
    {
        Open("Loadout");
        // The Loadout controls write the same fields that the Gameplay page reads, as the checks
        // after reopening Gameplay show.
        Click("Options/Loadout/Rounds");
        Click("Options/Loadout/DubTime");
        Click("Options/Loadout/VoteTime");
        Assert.Equal((6, 75, 45), (Settings.numberOfRounds, Settings.enterDubTime, Settings.voteTime));

        Open("Gameplay");
        // Opening Gameplay hides the Loadout page, since only one sub-page is active at a time.
        Assert.False(Active("Options/Loadout"));
        Assert.Equal("6", Value("Options/Gameplay/Rounds"));
        Assert.Equal("75", Value("Options/Gameplay/DubTime"));
        Assert.Equal("45", Value("Options/Gameplay/VoteTime"));
    }

    [Fact]
    public void StreamingTogglesWriteTheirFieldsAndStartFromAppIsInverse()
    {
        Open("Streaming");
        // StartFromAppOnly writes allowClientManagement inverted, so clicking it sets the field to
        // false. The other toggles go to true, except AllowAudience, which goes to false.
        foreach (var control in new[] { "StartFromAppOnly", "HideRoomCode", "AllowAudience", "KickInactive", "RequireTwitchLogin" })
            Click("Options/Streaming/" + control);
        Assert.Equal((false, true, false, true, true), (Settings.allowClientManagement, Settings.hideRoomCode, Settings.allowAudience, Settings.kickInactiveAudienceMembers, Settings.requireTwitchLogin));
    }

    [Fact]
    public void TwitchModalLocksThePageUntilClosedAndAChannelSetsIntegrationUp()
    {
        Open("Streaming");
        // Back sits at -360 while integration is off. Once a channel is set, the audience rows
        // hide, TwitchPicksNextClip appears, and Back moves up to -280.
        Assert.Equal(-360f, ((RectTransform)Commands.Find("Options/Streaming/Back").transform).anchoredPosition.y);
        Assert.False(Active("Options/Streaming/TwitchPicksNextClip"));

        Click("Options/Streaming/TwitchIntegration");
        Assert.True(Active("Options/TwitchModal"));
        // While the modal is open, the menu, the page's button group and the streaming page are
        // all disabled.
        Assert.False(Menu.enabled || Get<MenuButtonGroup>("Options/Streaming").enabled || Get<OptionsMenuStreaming>("Options/Streaming").enabled);
        Get<TMP_InputField>("Options/TwitchModal/Channel").text = "channel";
        Click("Options/TwitchModal/Close");

        Assert.False(Active("Options/TwitchModal"));
        Assert.True(Menu.enabled && Get<MenuButtonGroup>("Options/Streaming").enabled && Get<OptionsMenuStreaming>("Options/Streaming").enabled);
        Assert.True(Settings.TwitchIntegrationSetup());
        Assert.False(Active("Options/Streaming/AllowAudience") || Active("Options/Streaming/KickInactive"));
        Assert.True(Active("Options/Streaming/TwitchPicksNextClip"));
        Assert.Equal(-280f, ((RectTransform)Commands.Find("Options/Streaming/Back").transform).anchoredPosition.y);
        Click("Options/Streaming/TwitchPicksNextClip");
        Assert.True(Settings.twitchSelectsNextClip);
    }

    [Fact]
    public void ModalClosedWithoutChannelLeavesIntegrationOff()
    {
        Open("Streaming");
        Click("Options/Streaming/TwitchIntegration");
        Click("Options/TwitchModal/Close");
        // Closing without a channel leaves integration off, and the audience rows stay visible.
        Assert.False(Settings.TwitchIntegrationSetup());
        Assert.True(Active("Options/Streaming/AllowAudience"));

        Click("Options/Streaming/Moderation");
        Assert.True(Active("Options/ModerationModal"));
        Assert.False(Menu.enabled);
        // Closing the moderation modal leaves moderationEnabled on and the menu enabled again.
        Click("Options/ModerationModal/Close");
        Assert.True(Settings.moderationEnabled && Menu.enabled);

        // Leaving and reopening the page re-reads the settings, so the label still shows
        // integration as off.
        Open("TopLevel");
        Open("Streaming");
        Assert.Equal("ВЫКЛ", Value("Options/Streaming/TwitchIntegration"));
    }

    [Fact]
    public void PauseTopLevelDisablesGameSettingsButTheMenuOneOpensThem()
    {
        Commands.Find("PauseMenu").SetActive(true);
        // The pause menu greys out GameSettings. Clicking it or Streaming there opens neither
        // page, and only the options top level is active.
        Assert.Equal(Color.grey, Get<TMP_Text>("PauseMenu/TopLevel/GameSettings").color);
        Assert.NotEqual(Color.white, Get<TMP_Text>("PauseMenu/TopLevel/Audio").color);
        Click("PauseMenu/TopLevel/GameSettings");
        Click("PauseMenu/TopLevel/Streaming");
        Assert.True(Active("Options/TopLevel"));
        Assert.False(Active("Options/Gameplay") || Active("Options/Streaming"));

        // The top-level menu in Options opens both pages normally.
        Click("Options/TopLevel/GameSettings");
        Assert.True(Active("Options/Gameplay"));
        Assert.False(Active("Options/TopLevel"));
        Click("Options/Gameplay/Back");
        Click("Options/TopLevel/Streaming");
        Assert.True(Active("Options/Streaming"));
    }
}
