/*
 * Binds the gameplay options controls to the shared game settings object returned by
 * SaveDataManager. Awake wires each control to its handler once. OnEnable rebuilds the choice
 * lists and sets every control from the current settings each time the menu becomes active. Each
 * handler writes its new value straight into that same settings object, so a change lands there as
 * soon as a control changes. Nothing in this class writes the settings to storage.
 */
using System.Collections.Generic;
using UnityEngine;

public class OptionsMenuGameplay : OptionsSubMenu
{
    [SerializeField]
    private MenuOptionMultiSelect _roundLength;
    [SerializeField]
    private MenuOptionMultiSelect _dubInputTime;
    [SerializeField]
    private MenuOptionMultiSelect _voteTime;
    [SerializeField]
    private MenuOptionMultiSelect _badWordFilterToggle;
    [SerializeField]
    private MenuButtonToggle _negativeAnnouncerVo;
    [SerializeField]
    private MenuButtonToggle _repeatClip;
    [SerializeField]
    private MenuButtonToggle _delayBetweenPlayback;
    [SerializeField]
    private MenuButtonToggle _rankedVoting;
    [SerializeField]
    private MenuButtonToggle _progressiveScoring;

    protected override void Awake()
    {
        base.Awake();

        _badWordFilterToggle.SetOnValueChanged(BadWordFilterValueChanged);
        _roundLength.SetOnValueChanged(RoundLengthValueChanged);
        _negativeAnnouncerVo.SetOnValueChanged(NegativeVoChanged);
        _dubInputTime.SetOnValueChanged(EnterDubTimeValueChanged);
        _voteTime.SetOnValueChanged(VoteTimeValueChanged);
        _repeatClip.SetOnValueChanged(RepeatClipValueChange);
        _delayBetweenPlayback.SetOnValueChanged(DelayBetweenDubsValueChange);
        _rankedVoting.SetOnValueChanged(RankedVotingValueChange);
        _progressiveScoring.SetOnValueChanged(ProgressiveScoringValueChange);

        // Custom on-state labels for these two toggles. They are set once here, not on each
        // OnEnable.
        _repeatClip.SetOnText("2x");
        _delayBetweenPlayback.SetOnText("2с.");
    }

    private void OnEnable()
    {
        var settings = SaveDataManager.Instance.GetGameSettings();

        SetRoundLengthValues(settings.numberOfRounds);
        SetInputTimeValues(_dubInputTime, settings.enterDubTime, 30, 120);
        SetInputTimeValues(_voteTime, settings.voteTime, 15, 60);
        // The entries must stay in None, Moderate, Strict order because the saved enum is cast to
        // int and used as the selected index. The enum's values must therefore be 0, 1 and 2 in
        // that order for the right entry to show.
        List<(object, string)> options = new List<(object, string)>
        {
            (ProfanityFilterType.None, "НЕТ"),
            (ProfanityFilterType.Moderate, "СРЕД."),
            (ProfanityFilterType.Strict, "ВСЁ")
        };
        _badWordFilterToggle.SetOptions(options, (int)settings.profanityFilterType);
        _negativeAnnouncerVo.SetValue(settings.negativeVo);
        _delayBetweenPlayback.SetValue(settings.delayBetweenDubs);
        _repeatClip.SetValue(settings.repeatClip);
        _rankedVoting.SetValue(settings.allowRankedVoting);
        _progressiveScoring.SetValue(settings.progressiveScoring);
    }

    /// <summary>
    /// Offers whole round counts from 3 to 10, which is eight entries, and preselects the saved
    /// count. For example, numberOfRounds 5 gives index 2. A saved value outside that range leaves
    /// index 0, so 3 is shown.
    /// </summary>
    private void SetRoundLengthValues(int currentValue)
    {
        var options = new List<(object, string)>();
        int defaultSelected = 0;

        for (int i = 3; i <= 10; i++)
        {
            options.Add((i, i.ToString()));

            if (currentValue == i)
            {
                defaultSelected = options.Count - 1;
            }
        }

        _roundLength.SetOptions(options, defaultSelected);
    }

    private void SetupBadWordFilterValues()
    {
    }

    /// <summary>
    /// Builds evenly spaced choices from min to max inclusive. With 30, 120 and the default step of
    /// 15, the list is 30, 45, 60, 75, 90, 105, 120, and a saved 60 selects index 2. A saved value
    /// that is not on that grid leaves the first entry selected. increments must be positive for
    /// the loop to end.
    /// </summary>
    private void SetInputTimeValues(MenuOptionMultiSelect option, int currentValue, int min, int max, int increments = 15)
    {
        var options = new List<(object, string)>();
        int defaultSelected = 0;

        for (int i = min; i <= max; i += increments)
        {
            options.Add((i, i.ToString()));

            if (currentValue == i)
            {
                defaultSelected = options.Count - 1;
            }
        }

        option.SetOptions(options, defaultSelected);
    }

    /// <summary>
    /// Two overloads share this name. The one Awake binds to _badWordFilterToggle is picked by the
    /// delegate type that MenuOptionMultiSelect.SetOnValueChanged accepts. This overload writes the
    /// bool badWordFilter field.
    /// </summary>
    private void BadWordFilterValueChanged(bool value)
    {
        SaveDataManager.Instance.GetGameSettings().badWordFilter = value;
    }

    private void NegativeVoChanged(bool value)
    {
        SaveDataManager.Instance.GetGameSettings().negativeVo = value;
    }

    /// <summary>
    /// Option values were boxed as int when the lists were built, so the (int) unboxing matches.
    /// The same holds for the two time handlers below.
    /// </summary>
    private void RoundLengthValueChanged(object value)
    {
        SaveDataManager.Instance.GetGameSettings().numberOfRounds = (int)value;
    }

    private void EnterDubTimeValueChanged(object value)
    {
        SaveDataManager.Instance.GetGameSettings().enterDubTime = (int)value;
    }

    private void VoteTimeValueChanged(object value)
    {
        SaveDataManager.Instance.GetGameSettings().voteTime = (int)value;
    }

    private void RepeatClipValueChange(bool value)
    {
        SaveDataManager.Instance.GetGameSettings().repeatClip = value;
    }

    private void DelayBetweenDubsValueChange(bool value)
    {
        SaveDataManager.Instance.GetGameSettings().delayBetweenDubs = value;
    }

    private void RankedVotingValueChange(bool value)
    {
        SaveDataManager.Instance.GetGameSettings().allowRankedVoting = value;
    }

    private void ProgressiveScoringValueChange(bool value)
    {
        SaveDataManager.Instance.GetGameSettings().progressiveScoring = value;
    }

    /// <summary>
    /// Receives the ProfanityFilterType value that was boxed into the options list in OnEnable and
    /// stores it as profanityFilterType.
    /// </summary>
    private void BadWordFilterValueChanged(object value)
    {
        SaveDataManager.Instance.GetGameSettings().profanityFilterType = (ProfanityFilterType)value;
    }
}
