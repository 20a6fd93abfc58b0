/*
 * Offers a smaller set of game settings: round count, dub entry time and vote time. It also
 * forwards the start action to the LocalPlayWebMenu singleton. The choices are rebuilt from the
 * saved settings each time the component is enabled, and each change is written straight into the
 * shared settings object.
 */
using System.Collections.Generic;
using UnityEngine;

public class OptionsMenuLoadout : OptionsSubMenu
{
    [SerializeField]
    private RectTransform _selectClipPacksRect;
    [SerializeField]
    private RectTransform _moreOptionsRect;
    [SerializeField]
    private RectTransform _backRect;
    [SerializeField]
    private MenuOptionMultiSelect _roundLength;
    [SerializeField]
    private MenuOptionMultiSelect _dubInputTime;
    [SerializeField]
    private MenuOptionMultiSelect _voteTime;

    protected override void Awake()
    {
        base.Awake();

        _roundLength.SetOnValueChanged(RoundLengthValueChanged);
        _dubInputTime.SetOnValueChanged(EnterDubTimeValueChanged);
        _voteTime.SetOnValueChanged(VoteTimeValueChanged);
    }

    private void OnEnable()
    {
        var settings = SaveDataManager.Instance.GetGameSettings();

        // These use the same ranges as the gameplay menu: 3 to 10 rounds, 30 to 120 for dub entry
        // and 15 to 60 for votes, with both times in steps of 15. A saved value off the grid falls
        // back to the first entry.
        SetRoundLengthValues(settings.numberOfRounds);
        SetInputTimeValues(_dubInputTime, settings.enterDubTime, 30, 120);
        SetInputTimeValues(_voteTime, settings.voteTime, 15, 60);
    }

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

    /// <summary>
    /// Counts up from min by increments while the value is not past max. For example, 15 to 60
    /// yields four entries (15, 30, 45, 60), and a saved 45 selects index 2.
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

    /// <summary>
    /// Only delegates to the LocalPlayWebMenu singleton; no settings are written here.
    /// </summary>
    public void StartGame()
    {
        Singleton<LocalPlayWebMenu>.Instance.StartGame();
    }
}
