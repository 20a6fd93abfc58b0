/*
 * Tests the sliding alert panel, the theater bars, the film-grain camera and the inline
 * sound-effect lists. Each class relies on SceneTest's fresh scene. The alert tests count how many
 * times the confirm callback runs and read the panel's y position to tell where a slide stands. In
 * these tests, 870 means hidden and 0 means fully shown.
 */
using System.Linq;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static AlertUi.AlertType;

public class AlertTests : SceneTest
{
    /// <summary>
    /// Looked up on every access, so each read finds the alert in the current test's scene.
    /// </summary>
    private static AlertUi _alert => Get<AlertUi>("Alert");
    private int _confirms;

    private static float PanelY => ((RectTransform)Commands.Find("Alert/Ui/Panel").transform).anchoredPosition.y;

    /// <summary>
    /// Every alert opened through this helper increments _confirms when its callback runs.
    /// </summary>
    private void Open(AlertUi.AlertType type) => _alert.Open(type, () => _confirms++);

    [Fact]
    public void SlidesInOnUnscaledTimeThenConfirmRunsCallbackAndSlidesOut()
    {
        // With time scale at zero the panel still moves, so the slide runs on unscaled time.
        Time.timeScale = 0f;
        Open(CouldNotConnect);
        Assert.Equal("Не удаётся подключиться!", Get<TMP_Text>("Alert/Ui/Panel/Header").text);
        Assert.True(Active("Alert/Ui/Panel/ConfirmGroup"));
        Assert.False(Active("Alert/Ui/Panel/YesNoGroup"));
        Assert.InRange(PanelY, 800f, 870f);

        Wait(0.15f);
        Assert.InRange(PanelY, 1f, 869f);
        // A confirm that comes mid-slide is ignored, and the callback does not run.
        _alert.Confirmed();
        Assert.Equal(0, _confirms);

        Wait(0.2f);
        Assert.Equal(0f, PanelY);
        // Once the panel is in, the overlay has settled at 0.85 alpha, compared to three decimal
        // places.
        Assert.Equal(0.85f, Get<Image>("Alert/Ui/Overlay").color.a, 3);
        _alert.Confirmed();
        Assert.Equal(1, _confirms);
        Assert.True(Playing("Audio/UiSfx", "MenuSelect"));

        Wait(0.4f);
        Assert.Equal(870f, PanelY);
        Assert.False(Active("Alert/Ui"));
    }

    [Fact]
    public void EachTypeShowsItsTextAndOnlyThePairingAlertHasYesNo()
    {
        // Each type replaces the one before without a wait. Only the pairing alert shows the
        // Yes/No group, and every other type shows Confirm.
        foreach (var type in new[] { Disconnected, CouldNotConnect, SwitchAccountProblem, ProfileSignedOut, WhatsNew, ControllerPairingChanged })
        {
            Open(type);
            Assert.NotEqual("", Get<TMP_Text>("Alert/Ui/Panel/Header").text);
            Assert.NotEqual("", Get<TMP_Text>("Alert/Ui/Panel/Body").text);
            Assert.Equal(type == ControllerPairingChanged, Active("Alert/Ui/Panel/YesNoGroup"));
            Assert.Equal(type != ControllerPairingChanged, Active("Alert/Ui/Panel/ConfirmGroup"));
        }
        Assert.Equal("Контроллер изменён!", Get<TMP_Text>("Alert/Ui/Panel/Header").text);
        Assert.NotEqual(Color.white, Get<TMP_Text>("Alert/Ui/Panel/YesNoGroup/Yes").color);
        Assert.Equal(Color.white, Get<TMP_Text>("Alert/Ui/Panel/YesNoGroup/No").color);
    }

    [Fact]
    public void OpeningTheOpenTypeAgainChangesNothing()
    {
        Open(Disconnected);
        Wait(0.4f);
        // Opening the type already shown is ignored, including its null callback, so the first
        // callback still runs on confirm.
        _alert.Open(Disconnected, null);
        Wait(0.05f);
        Assert.Equal(0f, PanelY);
        _alert.Confirmed();
        Assert.Equal(1, _confirms);
    }

    [Fact]
    public void OpeningOrClosingMidSlideStopsTheEarlierSlide()
    {
        Open(CouldNotConnect);
        Wait(0.4f);
        // The confirm starts the slide out. The new alert opened 0.1 s later ends fully in, so the
        // slide out was stopped.
        _alert.Confirmed();
        Wait(0.1f);
        Open(Disconnected);
        Wait(0.4f);
        Assert.True(Active("Alert/Ui"));
        Assert.Equal(0f, PanelY);

        _alert.Close();
        Open(CouldNotConnect);
        Wait(0.1f);
        _alert.Close();
        Wait(0.4f);
        // This confirm comes right after the open, mid-slide, so it is ignored. The count stays at
        // the one from the first confirm.
        Open(Disconnected);
        _alert.Confirmed();
        Assert.Equal(1, _confirms);
    }

    [Fact]
    public void ConfirmCallbackCanOpenAnotherAlert()
    {
        // The callback opens a second alert. That alert's own callback is the one that increments,
        // once.
        _alert.Open(CouldNotConnect, () => Open(Disconnected));
        Wait(0.4f);
        _alert.Confirmed();
        Wait(0.4f);
        Assert.True(Active("Alert/Ui"));
        Assert.Equal("Отключено!", Get<TMP_Text>("Alert/Ui/Panel/Header").text);
        _alert.Confirmed();
        Assert.Equal(1, _confirms);
    }

    [Fact]
    public void PausingAlertIgnoresConfirmAndVanishesOnClose()
    {
        // ProfileSignedOut pauses the game. It then ignores Confirm, and Close hides it at once
        // without a slide, bringing Pause back.
        Open(ProfileSignedOut);
        Assert.Equal(0f, Time.timeScale);
        Assert.False(Active("Pause"));
        Assert.True(Active("PauseMenu"));

        Wait(0.4f);
        _alert.Confirmed();
        Assert.Equal(0, _confirms);
        Assert.Equal(0f, PanelY);

        _alert.Close();
        Assert.False(Active("Alert/Ui"));
        Assert.Equal(870f, PanelY);
        Assert.True(Active("Pause"));
    }

    [Fact]
    public void YesAndNoCloseOnlyThePairingAlertWithoutCallback()
    {
        Open(Disconnected);
        Wait(0.4f);
        // Yes and No do nothing on an alert that is not the pairing one.
        _alert.YesButtonClicked();
        _alert.NoButtonClicked();
        Assert.True(Active("Alert/Ui"));

        _alert.Close();
        Open(ControllerPairingChanged);
        Wait(0.4f);
        // Submitting the Yes/No group closes the pairing alert without running the callback.
        Get<MenuButtonGroup>("Alert/Ui/Panel/YesNoGroup").Submit();
        Assert.False(Active("Alert/Ui"));
        Assert.Equal(0, _confirms);
        Assert.True(Active("Pause"));
    }
}

public class OverlayTests : SceneTest
{
    [Fact]
    public void TheaterBarsStartHiddenAndShowAndHide()
    {
        var overlay = Get<TheaterVideoOverlay>("TheaterOverlay");
        Assert.False(Active("TheaterOverlay/Bars"));
        overlay.Show();
        Assert.True(Active("TheaterOverlay/Bars"));
        overlay.Hide();
        Assert.False(Active("TheaterOverlay/Bars"));
    }

    [Fact]
    public void FilmGrainCameraTurnsOnAndOffAndASecondCopyRemovesItself()
    {
        var camera = Get<Camera>("FilmGrainCamera");
        Assert.True(camera.enabled);
        Get<FilmGrainBgVideo>("FilmGrainCamera").TurnOff();
        Assert.False(camera.enabled);
        Get<FilmGrainBgVideo>("FilmGrainCamera").TurnOn();
        Assert.True(camera.enabled);

        // Activating a second copy destroys it. Unity's overloaded == reports a destroyed object
        // as null, and Instance stays the first camera.
        var copy = Commands.Find("FilmGrainCamera2");
        copy.SetActive(true);
        Assert.True(copy == null);
        Assert.Same(Get<FilmGrainBgVideo>("FilmGrainCamera"), FilmGrainBgVideo.Instance);
    }
}

public class InlineSfxTests : SceneTest
{
    private static InlineSfxV2 _sfx => Get<InlineSfxV2>("InlineSfx");

    [Fact]
    public void FrontEndListHasSixtyEntriesInOrderWithDisplayAndReplacement()
    {
        // Each entry is a dictionary with exactly the keys display and replacement. Each call
        // builds a new list.
        var list = _sfx.SetupInlineSfxForFrontEnd();
        Assert.Equal(60, list.Count);
        Assert.All(list, e => Assert.Equal(new[] { "display", "replacement" }, e.Keys.OrderBy(k => k)));
        Assert.Equal("(Alert)", list[0]["replacement"]);
        Assert.Equal("(Cat)", list[2]["replacement"]);
        Assert.NotSame(list, _sfx.SetupInlineSfxForFrontEnd());
    }

    [Fact]
    public void KeywordListHasEightyFiveEntriesWithCaptionsAndClips()
    {
        // Each entry has at least one clip. Keywords with variants, such as gasp and punch, carry
        // several clips.
        var list = _sfx.SetupInlineSfx();
        Assert.Equal(85, list.Count);
        Assert.All(list, e => Assert.NotEmpty(e.clips));
        var gasp = list.Single(e => e.keyword == "gasp");
        Assert.Equal(new[] { "gaspFemale", "gaspMale" }, gasp.clips.Select(c => c.name));
        Assert.Equal(new[] { "punch1", "punch2" }, list.Single(e => e.keyword == "punch").clips.Select(c => c.name));
        Assert.Equal("(Cat Meow)", list.Single(e => e.keyword == "cat").caption);
        Assert.Equal("airHorn", list[0].clips.Single().name);
    }
}
