/*
 * Keeps one boolean and the value label that shows it; the off-word is fixed, the on-word can be
 * changed, and the callback hears only of changes made by a click, never of SetValue.
 */
using System;
using TMPro;
using UnityEngine;

/// <summary>
/// An on/off entry. A click flips the value and reports it; SetValue only shows a value.
/// </summary>
public class MenuButtonToggle : MenuButton
{
    private const string OFF_TEXT = "ВЫКЛ";

    [SerializeField]
    private TMP_Text _valueText;

    private string _onText = "ВКЛ";
    private bool _value;
    private Action<bool> _onValueChanged;

    public void SetTitleText(string title)
    {
        _text.text = title;
    }

    public void SetOnText(string onText)
    {
        _onText = onText;
        // Redraws at once, so a new on-word shows even when the value is already on.
        SetValue(_value);
    }

    public void SetValue(bool value)
    {
        _value = value;
        _valueText.text = value ? _onText : OFF_TEXT;
    }

    public void SetOnValueChanged(Action<bool> onValueChanged)
    {
        _onValueChanged = onValueChanged;
    }

    public override void Click()
    {
        if (IsDisabled())
            return;

        SetValue(!_value);
        _onValueChanged?.Invoke(_value);
    }
}
