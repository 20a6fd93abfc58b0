/*
 * Builds the example scene in code. Each Build step creates its root objects inactive, adds
 * children and components, and fills their serialized fields by name through Set. Only when every
 * reference is in place does Build switch on the roots it listed. Two pieces of state are shared:
 * _roots collects the roots to switch on, and _options holds the options menu. BuildOptions
 * assigns _options, and BuildIntro reads it, so BuildOptions must run first. Root, Child, Add,
 * Text, Button and Page make up the tree, while Field and Set resolve names through base types;
 * Commands uses Field to set fields from the command line.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using TMPro;
using UnityEngine;
using UnityEngine.Audio;
using UnityEngine.Rendering.PostProcessing;
using UnityEngine.UI;

/// <summary>
/// Builds in code what the game's scene holds: named objects, their children and the inspector's
/// fields, set while the objects are inactive so that they are in place before Awake.
/// </summary>
public static class Scene
{
    /// <summary>
    /// Holds only the roots created as active. Roots created inactive stay off until a command
    /// switches them on.
    /// </summary>
    private static readonly List<GameObject> _roots = new List<GameObject>();
    /// <summary>
    /// Assigned by BuildOptions; read by BuildIntro, by BuildOptions' own pages, and by the actions
    /// that Open returns, at click time.
    /// </summary>
    private static OptionsMenu _options;

    public static void Build()
    {
        Engine.Reset();
        // Cleared so that the final loop switches on only the roots made by this call.
        _roots.Clear();
        BuildAlert();
        BuildTheaterOverlay();
        BuildInlineSfx();
        BuildFilmGrainCamera("FilmGrainCamera", true);
        BuildFilmGrainCamera("FilmGrainCamera2", false);
        BuildAudio();
        // Must come before BuildIntro, which passes _options to LocalPlayWebMenu while building.
        BuildOptions();
        BuildPause();
        BuildIntro();
        BuildCredits();
        // Inactive: set its text, then switch it on.
        Add<CensorshipTest>(Root("Censorship", false));
        // Roots are switched on in creation order, so their components wake in that order, for
        // example Alert before Options.
        foreach (var root in _roots)
            root.SetActive(true);
    }

    private static void BuildAlert()
    {
        var alert = Root("Alert");
        var alertUi = alert.AddComponent<AlertUi>();
        var ui = Child(alert, "Ui");
        // The overlay starts as black with alpha 0, which is fully transparent.
        var overlay = Add<Image>(Child(ui, "Overlay"), new { color = new Color(0f, 0f, 0f, 0f) });
        var panel = Child(ui, "Panel");
        var confirm = Add<MenuButtonGroup>(Child(panel, "ConfirmGroup"));
        // The method group binds the delegate to this alertUi, so the button calls that instance's
        // Confirmed.
        Button<MenuButton>(confirm.gameObject, "Ok", "ОК", alertUi.Confirmed);
        var yesNo = Add<MenuButtonGroup>(Child(panel, "YesNoGroup"));
        Button<MenuButton>(yesNo.gameObject, "Yes", "ДА", alertUi.YesButtonClicked);
        Button<MenuButton>(yesNo.gameObject, "No", "НЕТ", alertUi.NoButtonClicked);
        // Every name here must match a field of AlertUi or of one of its bases.
        Set(alertUi, new
        {
            _ui = ui,
            _overlay = overlay,
            _alert = (RectTransform)panel.transform,
            _headerText = Text(panel, "Header"),
            _alertText = Text(panel, "Body"),
            _confirmButtonGroup = confirm,
            _yesNoButtonGroup = yesNo
        });
    }

    private static void BuildTheaterOverlay()
    {
        var overlay = Root("TheaterOverlay");
        // _bars receives the GameObject of the Bars child, not its Image.
        Add<TheaterVideoOverlay>(overlay, new { _bars = Add<Image>(Child(overlay, "Bars")).gameObject });
    }

    // A blank clip in every clip field, two in each array.
    private static void BuildInlineSfx()
    {
        var sfx = Add<InlineSfxV2>(Root("InlineSfx"));
        // Every serialized non-public instance field of InlineSfxV2 must accept an AudioClip or an
        // AudioClip[], or SetValue throws. A field named X gets a clip named X, and an array field
        // gets X1 and X2, each one second long.
        foreach (var field in typeof(InlineSfxV2).GetFields(BindingFlags.Instance | BindingFlags.NonPublic).Where(f => f.IsDefined(typeof(SerializeField))))
            field.SetValue(sfx, field.FieldType.IsArray ? new[] { Clip(field.Name + "1", 1f), Clip(field.Name + "2", 1f) } : (object)Clip(field.Name, 1f));
    }

    // The second copy starts inactive; switching it on shows that it removes itself.
    private static void BuildFilmGrainCamera(string name, bool active)
    {
        var camera = Root(name, active);
        // The Camera is added before the component that receives it in _camera.
        Add<FilmGrainBgVideo>(camera, new { _camera = Add<Camera>(camera) });
    }

    private static void BuildAudio()
    {
        var audio = Root("Audio");
        // Each source sits on its own child object; the clip lengths are in seconds and set only
        // the clips' sample counts.
        Add<AudioManager>(audio, new
        {
            _uiSfxSource = Add<AudioSource>(Child(audio, "UiSfx")),
            _voiceOverSource = Add<AudioSource>(Child(audio, "VoiceOver")),
            _stingSource = Add<AudioSource>(Child(audio, "Sting")),
            _sfxMixerGroup = new AudioMixerGroup { name = "Sfx" },
            _menuSelect = Clip("MenuSelect", 0.2f),
            _countdownBeepHigh = Clip("CountdownBeepHigh", 0.5f),
            _creditScroll = Clip("CreditScroll", 2f),
            _newGameSamePlayers = Clip("NewGameSamePlayers", 3f),
            _roundSting = Clip("RoundSting", 2f),
            _instructions = Clip("Instructions", 12f)
        });
    }

    private static void BuildPause()
    {
        // The pause menu is a root that starts inactive and is not listed, with its own TopLevel
        // page in pause mode; the Pause root holds a reference to it in _pauseMenu.
        var pauseMenu = Root("PauseMenu", false);
        TopLevel(pauseMenu, true);
        Add<LocalPlayWebPauseGame>(Root("Pause"), new { _pauseMenu = pauseMenu });
    }

    // The intro video, the film grain (with an inactive second copy), and what starting a game uses.
    private static void BuildIntro()
    {
        Add<VideoPlayerHolder>(Root("VideoPlayers"));
        var intro = Root("Intro");
        var gameIntro = Add<GameIntro>(intro, new { _videoPlaybackTarget = Add<RawImage>(Child(intro, "Target")) });
        // Two film grain roots: the first is listed and switched on, the second stays inactive.
        foreach (var (name, active) in new[] { ("FilmGrain", true), ("FilmGrain2", false) })
        {
            var grain = Root(name, active);
            // The playback target sits under a Canvas child rather than directly on the root.
            var canvas = Add<Canvas>(Child(grain, "Canvas"));
            Add<FilmGrainAnimation>(grain, new { _videoPlaybackTarget = Add<RawImage>(Child(canvas.gameObject, "Target")) });
        }
        var music = Root("JoinMusic");
        // Both music sources loop a 60-second clip.
        Add<JoinGameMusic>(music, new { _music = Music(music, "Music", "JoinGame"), _drumAndBass = Music(music, "DrumAndBass", "JoinGameDrumAndBass") });
        Add<LocalPlayWebGameManager>(Root("GameManager"));
        var players = Root("PlayerList");
        // Two player names, one per line.
        Add<LocalPlayWebPlayerList>(players, new { _playerNames = Text(players, "Names", "Аня\nБорис") });
        // _options is already set here because BuildOptions ran before this step.
        Add<LocalPlayWebMenu>(Root("LocalPlayMenu"), new { _gameIntro = gameIntro, _optionsMenu = _options });
    }

    private static AudioSource Music(GameObject parent, string name, string clip)
    {
        // AudioSource has no fields named clip or loop, so Set falls back to its public properties
        // of those names.
        return Add<AudioSource>(Child(parent, name), new { clip = Clip(clip, 60f), loop = true });
    }

    // The music and post-processing first, so that the credits' OnDisable finds them while the
    // scene is taken down.
    private static void BuildCredits()
    {
        var music = Root("CreditsMusic");
        Add<CreditsMusic>(music, new { _music = Music(music, "Music", "Credits") });
        var profile = new PostProcessProfile();
        // The nested initializer sets value on the saturation parameter that ColorGrading already
        // holds, rather than replacing that parameter.
        profile.settings.AddRange(new PostProcessEffectSettings[] { new ColorGrading { saturation = { value = -100f } }, new Vignette(), new Grain() });
        var camera = Root("PostProcessing");
        // The volume is added first and handed to the camera component; "profile" goes through
        // Set's field-then-property lookup like any other name.
        Add<WtdPostProcessingCamera>(camera, new { _volume = Add<PostProcessVolume>(camera, new { profile }) });

        // The pages and the countdown sit beside the holder, not in it: the holder is switched off
        // in Awake before the pages collect their texts, and an inactive page would find none.
        var credits = Root("Credits");
        // Background and frame sit inside the holder, so switching the holder off hides both.
        var holder = Child(credits, "Holder");
        var background = Add<Image>(Child(holder, "Background"));
        var frame = Add<Image>(Child(holder, "Frame"));
        var pages = Child(credits, "Pages");
        var cast = Child(pages, "Cast");
        var castPage = Add<CreditsCast>(cast, new { _namesText = Text(cast, "Names"), _rolesText = Text(cast, "Roles"), _dotLengthHelper = Text(cast, "Dots", ".") });
        foreach (var (name, text) in new[] { ("Page2", "Сценарий: все вы"), ("Page3", "Спасибо за игру!") })
            Text(Child(pages, name), "Text", text).transform.parent.gameObject.AddComponent<CreditsPage>();
        var countdown = Child(credits, "Countdown");
        // The countdown starts inactive, but it is a child of an active root, so switching it on
        // shows it at once.
        countdown.SetActive(false);
        // The countdown's caption is on the countdown object itself; the number is in its Number
        // child.
        Add<TMP_Text>(countdown, new { text = "Следующая игра через" });
        Add<CreditsUi>(credits, new
        {
            _uiHolder = holder,
            _background = background,
            _backgroundFrame = frame,
            _cast = castPage,
            _pagesHolder = pages,
            _nextGameCountdownHolder = countdown,
            _countdownText = Text(countdown, "Number")
        });
    }

    // The options menu with its pages; the top level is the one open at first.
    private static void BuildOptions()
    {
        var options = Root("Options");
        // Assigned before the pages are built, because the streaming page's Set below passes it on
        // directly.
        _options = options.AddComponent<OptionsMenu>();
        // Only the top-level page is built active; every other page starts inactive.
        TopLevel(options, false);

        var gameplay = Page(options, "Gameplay", "Настройки игры");
        Add<OptionsMenuGameplay>(gameplay, new
        {
            _headerText = gameplay.GetComponentInChildren<TMP_Text>(true),
            _roundLength = Button<MenuOptionMultiSelect>(gameplay, "Rounds", "Раунды"),
            _dubInputTime = Button<MenuOptionMultiSelect>(gameplay, "DubTime", "Время на озвучку"),
            _voteTime = Button<MenuOptionMultiSelect>(gameplay, "VoteTime", "Время на голосование"),
            _badWordFilterToggle = Button<MenuOptionMultiSelect>(gameplay, "BadWordFilter", "Фильтр слов"),
            _negativeAnnouncerVo = Button<MenuButtonToggle>(gameplay, "NegativeVo", "Злой ведущий"),
            _repeatClip = Button<MenuButtonToggle>(gameplay, "RepeatClip", "Повтор клипа"),
            _delayBetweenPlayback = Button<MenuButtonToggle>(gameplay, "Delay", "Пауза между озвучками"),
            _rankedVoting = Button<MenuButtonToggle>(gameplay, "RankedVoting", "Голосование по местам"),
            _progressiveScoring = Button<MenuButtonToggle>(gameplay, "ProgressiveScoring", "Растущие очки")
        });
        // Built after the page component, so Back is the page's last child.
        Button<MenuButton>(gameplay, "Back", "Назад", Open("TopLevel"));

        var loadout = Page(options, "Loadout", "Новая игра");
        var loadoutMenu = Add<OptionsMenuLoadout>(loadout, new
        {
            _headerText = loadout.GetComponentInChildren<TMP_Text>(true),
            _roundLength = Button<MenuOptionMultiSelect>(loadout, "Rounds", "Раунды"),
            _dubInputTime = Button<MenuOptionMultiSelect>(loadout, "DubTime", "Время на озвучку"),
            _voteTime = Button<MenuOptionMultiSelect>(loadout, "VoteTime", "Время на голосование"),
            _selectClipPacksRect = Button<MenuButton>(loadout, "SelectClipPacks", "Наборы клипов", Open("SelectClipPacks")).transform,
            _moreOptionsRect = Button<MenuButton>(loadout, "MoreOptions", "Другие настройки").transform,
            _backRect = Button<MenuButton>(loadout, "Back", "Назад", Open("TopLevel")).transform
        });
        // Bound after loadoutMenu exists, because the button's action is that instance's
        // StartGame.
        Button<MenuButton>(loadout, "StartGame", "Начать игру", loadoutMenu.StartGame);

        var streaming = Page(options, "Streaming", "Стрим");
        // Modal<T> requires T to derive from ModerationModal, so TwitchIntegrationModal is one.
        var twitchModal = Modal<TwitchIntegrationModal>(options, "TwitchModal");
        Set(twitchModal, new { _channelInput = Add<TMP_InputField>(Child(twitchModal.gameObject, "Channel")) });
        Add<OptionsMenuStreaming>(streaming, new
        {
            _headerText = streaming.GetComponentInChildren<TMP_Text>(true),
            _startFromAppOnlyToggle = Button<MenuButtonToggle>(streaming, "StartFromAppOnly", "Запуск только из приложения"),
            _hideRoomCodeToggle = Button<MenuButtonToggle>(streaming, "HideRoomCode", "Скрыть код комнаты"),
            _allowAudience = Button<MenuButtonToggle>(streaming, "AllowAudience", "Зрители"),
            _kickInactiveAudience = Button<MenuButtonToggle>(streaming, "KickInactive", "Выгонять неактивных зрителей"),
            _requireTwitchLogin = Button<MenuButtonToggle>(streaming, "RequireTwitchLogin", "Вход через Twitch"),
            _twitchAudienceIntegration = Button<MenuButtonToggle>(streaming, "TwitchIntegration", "Интеграция с Twitch"),
            _twitchPicksNextClip = Button<MenuButtonToggle>(streaming, "TwitchPicksNextClip", "Twitch выбирает клип"),
            _moderation = Button<MenuButtonToggle>(streaming, "Moderation", "Модерация"),
            _backRect = (RectTransform)Button<MenuButton>(streaming, "Back", "Назад", Open("TopLevel")).transform,
            _twitchIntegrationModal = twitchModal,
            _moderationModal = Modal<ModerationModal>(options, "ModerationModal"),
            _optionsMenu = _options
        });

        // Built before the clip pack pages.
        Add<SteamWorkshopManager>(Root("SteamWorkshop"));
        var select = Page(options, "SelectClipPacks", "Наборы клипов");
        var selectMenu = select.AddComponent<OptionsMenuSelectClipPacks>();
        // Only the select page has a workshop button; passing null for the update list leaves its
        // _viewSteamWorkshopButton null.
        Set(selectMenu, PackPage(select, selectMenu.NextPage, "Мастерская Steam"));
        var updateList = Page(options, "UpdateClipPackList", "Мои наборы клипов");
        var updateListMenu = updateList.AddComponent<OptionsMenuUpdateClipPackList>();
        Set(updateListMenu, PackPage(updateList, updateListMenu.NextPage, null));

        var update = Page(options, "UpdateClipPack", "Обновить набор клипов");
        var updateMenu = update.AddComponent<OptionsMenuUpdateClipPack>();
        Set(updateMenu, new
        {
            _headerText = update.GetComponentInChildren<TMP_Text>(true),
            _packNameText = Text(update, "PackName"),
            _contentPathInput = Add<TMP_InputField>(Child(update, "Folder")),
            _infoText = Text(update, "Info"),
            _uploadButton = Button<MenuButton>(update, "Upload", "Загрузить", updateMenu.Upload)
        });
        // The update page is built after the update list page, so the list's reference to it is
        // filled in by a second Set.
        Set(updateListMenu, new { _optionsMenu = _options, _updateClipPackMenu = updateMenu });
        Set(_options, new { _updateClipPackMenu = updateMenu });
    }

    // Nine pack toggles, then Next, Back, the empty state's back button and header, and, where a
    // label is given, the button that views the workshop.
    private static object PackPage(GameObject page, Action nextPage, string viewWorkshop)
    {
        MenuButtonToggle last = null;
        // Nine toggles named Pack1 to Pack9, with empty labels; only the last one is kept, as
        // _lastToggle.
        for (int i = 1; i <= 9; i++)
            last = Button<MenuButtonToggle>(page, "Pack" + i, "");
        // These names must match fields in both pack menu types. A null button still sets its
        // field through Set, because Set assigns a matched field even when the value is null.
        return new
        {
            _headerText = page.GetComponentInChildren<TMP_Text>(true),
            _lastToggle = last,
            _nextButton = Button<MenuButton>(page, "Next", "Далее", nextPage).gameObject,
            _backButton = (RectTransform)Button<MenuButton>(page, "Back", "Назад", Open("TopLevel")).transform,
            _noClipsBackButton = Button<MenuButton>(page, "NoClipsBack", "Назад", Open("TopLevel")).gameObject,
            _noPacksHeader = Text(page, "NoPacksHeader", "Наборов клипов нет"),
            _viewSteamWorkshopButton = viewWorkshop == null ? null : Button<MenuButton>(page, "ViewWorkshop", viewWorkshop).gameObject
        };
    }

    // The pause menu's copy greys out what cannot change mid-game; its buttons still point at the
    // options menu's pages.
    private static void TopLevel(GameObject parent, bool isPauseMenu)
    {
        // Named TopLevel and built active, so it is the page open at first.
        var page = Page(parent, "TopLevel", "Настройки", true);
        Add<OptionsMenuTopLevel>(page, new
        {
            _headerText = page.GetComponentInChildren<TMP_Text>(true),
            _disabledColor = Color.grey,
            _isPauseMenu = isPauseMenu,
            _gameSettingsButton = Button<MenuButton>(page, "GameSettings", "Настройки игры", Open("Gameplay")),
            _streamingSettingsButton = Button<MenuButton>(page, "Streaming", "Стрим", Open("Streaming")),
            _steamWorkshopButton = Button<MenuButton>(page, "Workshop", "Мастерская Steam", Open("SelectClipPacks")),
            _audioButton = Button<MenuButton>(page, "Audio", "Звук").transform,
            _videoButton = Button<MenuButton>(page, "Video", "Видео").transform,
            _backButton = Button<MenuButton>(page, "Back", "Назад").transform
        });
    }

    private static GameObject Page(GameObject parent, string name, string header, bool active = false)
    {
        var page = Child(parent, name);
        // Pages default to inactive; each page holds a button group and a "Header" text as its
        // first child.
        page.SetActive(active);
        page.AddComponent<MenuButtonGroup>();
        Text(page, "Header", header);
        return page;
    }

    private static T Modal<T>(GameObject parent, string name) where T : ModerationModal
    {
        var go = Child(parent, name);
        // The modal starts inactive, and its Close button is bound to this modal's Close.
        go.SetActive(false);
        var modal = go.AddComponent<T>();
        Button<MenuButton>(go, "Close", "Закрыть", modal.Close);
        return modal;
    }

    // What a button that opens an options page runs.
    private static Action Open(string page)
    {
        // The path always starts at the Options root, even for buttons on the pause menu. The page
        // must exist when clicked, not when Open is called, and its first OptionsSubMenu component
        // is opened.
        return () => _options.OpenMenu(Commands.Find("Options/" + page).GetComponent<OptionsSubMenu>());
    }

    private static GameObject Root(string name, bool active = true)
    {
        // Every root starts inactive; the flag only decides whether Build switches it on at the
        // end.
        var go = new GameObject(name);
        go.SetActive(false);
        if (active)
            _roots.Add(go);
        return go;
    }

    private static GameObject Child(GameObject parent, string name)
    {
        var go = new GameObject(name);
        // A new child is active on its own, so it shows as soon as its parent does.
        go.transform.SetParent(parent.transform);
        return go;
    }

    private static T Add<T>(GameObject go, object fields = null) where T : Component
    {
        var component = go.AddComponent<T>();
        Set(component, fields);
        return component;
    }

    private static TMP_Text Text(GameObject parent, string name, string text = "")
    {
        // "text" matches no field of TMP_Text, so Set reaches it as a property.
        return Add<TMP_Text>(Child(parent, name), new { text });
    }

    // A button whose label is on its own object; toggles and option lists show their value in a
    // child.
    private static T Button<T>(GameObject parent, string name, string label, Action onClick = null) where T : MenuButton
    {
        var go = Child(parent, name);
        // The label is a TMP_Text on the button object itself, added before the button component.
        // Toggles and option lists also get a "Value" child, while a plain MenuButton gets a null
        // _valueText.
        return Add<T>(go, new { _text = Add<TMP_Text>(go, new { text = label }), _onClick = onClick, _valueText = typeof(T) == typeof(MenuButton) ? null : Text(go, "Value") });
    }

    private static AudioClip Clip(string name, float seconds)
    {
        // Mono audio at 44100 samples a second, not streamed: 0.2 s gives 8820 samples and 12 s
        // gives 529200. The cast to int truncates any fraction.
        return AudioClip.Create(name, (int)(seconds * 44100), 1, 44100, false);
    }

    /// <summary>
    /// Sets the target's fields or properties, in it or its bases, from the named values.
    /// </summary>
    public static void Set(object target, object values)
    {
        // A null values object sets nothing.
        if (values == null)
            return;
        foreach (var value in values.GetType().GetProperties())
        {
            // A matched field, of any access level and in the type or its bases, is assigned even
            // when the value is null. Otherwise a non-null value goes to a public property of that
            // name, and a name matching neither ends in an exception. A null value with no
            // matching field is skipped.
            var field = Field(target.GetType(), value.Name);
            if (field != null)
                field.SetValue(target, value.GetValue(values));
            else if (value.GetValue(values) != null)
                target.GetType().GetProperty(value.Name).SetValue(target, value.GetValue(values));
        }
    }

    public static FieldInfo Field(Type type, string name)
    {
        // Walks from the type up through its base types. DeclaredOnly looks at each level once, so
        // the most derived match wins, and private fields of base types, which a plain GetField
        // misses, are found too.
        for (; type != null; type = type.BaseType)
        {
            var field = type.GetField(name, BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            if (field != null)
                return field;
        }
        return null;
    }
}
