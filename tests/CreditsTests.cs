using System.Collections.Generic;
using System.Linq;
using TMPro;
using UnityEngine;
using UnityEngine.Rendering.PostProcessing;
using UnityEngine.UI;
using Xunit;

public class CreditsTests : SceneTest
{
    private static CreditsUi Credits => Get<CreditsUi>("Credits");
    private static string[] Lines(string path) => Get<TMP_Text>(path).text.Split('\n');
    private static float Alpha(string path) => Get<Graphic>(path).color.a;
    private static PostProcessProfile Profile => Get<PostProcessVolume>("PostProcessing").profile;

    /// <summary>
    /// Scores cycle 1, 2, 0, so P1=1, P2=2, P3=0, P4=1.
    /// </summary>
    private static List<LeaderboardEntry> Players(int count) =>
        Enumerable.Range(1, count).Select(i => new LeaderboardEntry { name = "P" + i, score = i % 3 }).ToList();

    [Fact]
    public void CreditsWithScoresRankPlayersPlayTheVoiceOverAndFadePagesInTurn()
    {
        Credits.DisplayCredits(Players(4));
        Assert.True(Active("Credits/Holder"));
        Assert.True(Playing("CreditsMusic/Music", "Credits"));
        Assert.True(Profile.settings.OfType<Vignette>().Single().enabled.value);
        Assert.Equal(0f, Profile.settings.OfType<ColorGrading>().Single().saturation.value);
        // Names are ranked by score, highest first; the tie between P1 and P4 keeps their input
        // order.
        Assert.Equal(new[] { "P2", "P1", "P4", "P3" }, Lines("Credits/Pages/Cast/Names"));
        var roles = Lines("Credits/Pages/Cast/Roles");
        // The top player is "Победитель", the last is "Неудачник", and no role repeats.
        Assert.Equal(("Победитель", "Неудачник", 4), (roles[0], roles[3], roles.Distinct().Count()));

        Wait(0.15f);
        Assert.InRange(Alpha("Credits/Holder/Background"), 0.2f, 0.8f);
        // By about 1.65 s the cast page is fully shown and the voice-over has started; it finishes
        // by about 4.65 s, and page two is in by about 6.65 s.
        Wait(1.5f);
        Assert.Equal(1f, Alpha("Credits/Pages/Cast/Names"));
        Assert.True(Playing("Audio/VoiceOver", "CreditScroll"));
        Assert.False(Credits.IsVoiceOverComplete());
        Wait(3f);
        Assert.True(Credits.IsVoiceOverComplete());
        Assert.Equal(0f, Alpha("Credits/Pages/Page2/Text"));
        Wait(2f);
        Assert.Equal(1f, Alpha("Credits/Pages/Page2/Text"));
        Assert.Equal(0f, Alpha("Credits/Pages/Cast/Names"));
    }

    [Fact]
    public void CreditsWithoutScoresKeepOrderAndGiveRolesThatDoNotRepeat()
    {
        SaveDataManager.Instance.GetGameSettings().negativeVo = true;
        // With scores off, input order is kept and no winner role is given; 101 players still get
        // distinct roles.
        Credits.DisplayCredits(Players(101), 0.3f, false);
        Assert.Equal("P1", Lines("Credits/Pages/Cast/Names")[0]);
        var firstCycle = Lines("Credits/Pages/Cast/Roles");
        Assert.Equal(101, firstCycle.Distinct().Count());
        Assert.DoesNotContain("Победитель", firstCycle);

        Wait(1f);
        Assert.True(Credits.IsVoiceOverComplete());
        Assert.False(Get<AudioSource>("Audio/VoiceOver").isPlaying);
        Credits.DisplayCredits(Players(101), 0.3f, false);
        // A second call draws a different set of roles.
        Assert.NotEqual(firstCycle, Lines("Credits/Pages/Cast/Roles"));
    }

    [Fact]
    public void SwitchingCreditsOffStopsThePagesFadesMusicAndResetsPostProcessing()
    {
        Credits.DisplayCredits(Players(2));
        Wait(1f);
        // Switching off resets the post-processing at once, while the music fades out within about
        // 0.6 s.
        Commands.Find("Credits").SetActive(false);
        Assert.False(Profile.settings.OfType<Vignette>().Single().enabled.value);
        Assert.False(Profile.settings.OfType<Grain>().Single().enabled.value);
        Wait(0.6f);
        Assert.False(Get<AudioSource>("CreditsMusic/Music").isPlaying);
        Commands.Find("Credits").SetActive(true);
        // Switching back on does not restart the page sequence.
        Wait(8f);
        Assert.Equal(0f, Alpha("Credits/Pages/Page2/Text"));
    }

    [Fact]
    public void CountdownReplacesThePagesUntilItsTextIsBlank()
    {
        Credits.DisplayCredits(Players(2));
        Credits.UpdateCountdownText("10");
        Assert.False(Active("Credits/Pages"));
        Assert.True(Active("Credits/Countdown"));
        Assert.Equal("10", Get<TMP_Text>("Credits/Countdown/Number").text);
        Assert.Equal((1f, 1f), (Alpha("Credits/Countdown"), Alpha("Credits/Countdown/Number")));

        // Whitespace-only text counts as blank and brings the pages back.
        Credits.UpdateCountdownText(" ");
        Assert.True(Active("Credits/Pages"));
        Assert.False(Active("Credits/Countdown"));
    }
}
