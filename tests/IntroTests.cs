/*
 * Plays the intro, skips it and runs the short intro, checking music, voice-over, the round number
 * and the video against video frames rather than seconds. The film-grain loop and the start button
 * on the loadout page are also covered. Video finds whichever VideoPlayer sits under VideoPlayers
 * at that moment, so it becomes null once the players are removed.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Video;
using Xunit;

public class IntroTests : SceneTest
{
    private static GameIntro Intro => Get<GameIntro>("Intro");
    private static int Round => LocalPlayWebGameManager.Instance.GetRound();
    private static VideoPlayer Video => Commands.Find("VideoPlayers").GetComponentInChildren<VideoPlayer>();

    /// <summary>
    /// Steps the engine one frame at a time until the video reaches the frame, so checks line up
    /// with video frames however long frames take to play.
    /// </summary>
    private static void WaitForFrame(long frame)
    {
        while (Video.frame < frame)
            Engine.RunFrame(Commands.FRAME_TIME);
    }

    [Fact]
    public void FullIntroTiesMusicVoiceOverAndRoundToFrames()
    {
        Intro.ShowIntro();
        Wait(0.05f);
        Assert.True(Active("Intro/Target"));
        Assert.Equal(1f, Get<RawImage>("Intro/Target").color.a);
        Assert.Equal("Sfx", Video.GetComponent<AudioSource>().outputAudioMixerGroup.name);
        Assert.True(Playing("JoinMusic/DrumAndBass", "JoinGameDrumAndBass"));
        Assert.True(Playing("Audio/VoiceOver", "Instructions"));
        Assert.Equal("", Get<TMPro.TMP_Text>("PlayerList/Names").text);

        // At frame 418 the join music is partway through its fade and the round is still 0. By
        // frame 426 the round is 1 and the sting is playing.
        WaitForFrame(418);
        Assert.InRange(Get<AudioSource>("JoinMusic/DrumAndBass").volume, 0.1f, 0.9f);
        Assert.Equal(0, Round);
        WaitForFrame(426);
        Assert.Equal(1, Round);
        Assert.True(Playing("Audio/Sting", "RoundSting"));
        // The first round cannot start yet. One second later it can, and the high countdown beep
        // is playing.
        Assert.False(Intro.CanStartFirstRound());

        Wait(1f);
        Assert.True(Intro.CanStartFirstRound());
        Assert.True(Playing("Audio/UiSfx", "CountdownBeepHigh"));
        Assert.Equal(1, Round);

        var texture = (RenderTexture)Get<RawImage>("Intro/Target").texture;
        // Hiding leaves the render texture with a drawnFrame of -1 and removes every video player.
        Intro.Hide();
        Assert.Equal(-1, texture.drawnFrame);
        Assert.Equal(0, Commands.Find("VideoPlayers").transform.childCount);
    }

    [Fact]
    public void SkipStopsTheInstructionsAndJumpsToTheZoomFrame()
    {
        Intro.ShowIntro();
        Wait(1f);
        // Skipping after one second stops the voice-over and moves the video to between frames 424
        // and 440, with the round set to 1.
        Intro.SkipIntro();
        Wait(0.05f);
        Assert.False(Get<AudioSource>("Audio/VoiceOver").isPlaying);
        Assert.InRange(Video.frame, 424, 440);
        Assert.Equal(1, Round);
        Wait(1f);
        Assert.True(Intro.CanStartFirstRound());
    }

    [Fact]
    public void ShortIntroJumpsAheadAndRunsItsCallbackOnce()
    {
        var calls = 0;
        Get<AudioSource>("JoinMusic/Music").Play();
        Intro.SetupCallBack(() => calls++);
        // The short intro stops the join music and reaches round 1 within 0.1 s. Its callback runs
        // once, and a further second adds no call and no round.
        Intro.ShowIntro(false);
        Wait(0.1f);
        Assert.Equal(1, Round);
        Assert.False(Get<AudioSource>("JoinMusic/Music").isPlaying);
        Assert.Equal(1, calls);
        Assert.True(Playing("Audio/VoiceOver", "NewGameSamePlayers"));
        Assert.True(Playing("Audio/Sting", "RoundSting"));

        Wait(1f);
        Assert.Equal((1, 1), (calls, Round));
        Assert.True(Intro.CanStartFirstRound());
    }

    [Fact]
    public void FilmGrainLoopsUntilHiddenAndASecondCopyRemovesItself()
    {
        var grain = Get<FilmGrainAnimation>("FilmGrain");
        Assert.False(Active("FilmGrain/Canvas"));
        grain.PrepareVideoPlayer();
        grain.Show();
        Wait(2.5f);
        Assert.True(Video.isPlaying && Video.isLooping);
        Assert.InRange(Video.frame, 10, 20);
        Assert.Same(Video.targetTexture, Get<RawImage>("FilmGrain/Canvas/Target").texture);

        grain.Hide();
        Assert.False(Active("FilmGrain/Canvas"));
        // Hiding removes the player, so the Video lookup returns null.
        Assert.Null(Video);

        var copy = Commands.Find("FilmGrain2");
        copy.SetActive(true);
        Assert.True(copy == null);
        Assert.Same(grain, FilmGrainAnimation.Instance);
    }

    [Fact]
    public void StartGameAppliesTheFilterHidesTheMenuAndRunsTheIntro()
    {
        // The strict level is set before the start button is pressed, and pressing it makes the
        // filter star "damn".
        SaveDataManager.Instance.GetGameSettings().profanityFilterType = ProfanityFilterType.Strict;
        Get<OptionsMenu>("Options").OpenMenu(Get<OptionsSubMenu>("Options/Loadout"));
        Get<MenuButton>("Options/Loadout/StartGame").Click();
        Assert.Equal(("****", true), "damn".ApplyBadWordFilter());
        Assert.False(Active("Options"));
        Wait(0.1f);
        Assert.True(Video.isPlaying);
        Assert.True(Playing("Audio/VoiceOver", "Instructions"));
    }
}
