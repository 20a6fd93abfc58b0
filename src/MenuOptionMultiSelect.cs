using System;
using System.Collections.Generic;
using TMPro;
using UnityEngine;

/// <summary>
/// An entry that steps through a list of options; a click moves to the next one, wrapping, and
/// reports its value.
/// </summary>
public class MenuOptionMultiSelect : MenuButton
{
    [SerializeField]
    private TMP_Text _valueText;

    private List<(object, string)> _options = new List<(object, string)>();
    private int _selected;
    private Action<object> _onValueChanged;

    public void SetOptions(List<(object, string)> options, int selected)
    {
        _options = options;
        _selected = selected;
        _valueText.text = options[selected].Item2;
    }

    public void SetOnValueChanged(Action<object> onValueChanged)
    {
        _onValueChanged = onValueChanged;
    }

    public override void Click()
    {
        if (IsDisabled() || _options.Count == 0)
            return;

        SetOptions(_options, (_selected + 1) % _options.Count);
        _onValueChanged?.Invoke(_options[_selected].Item1);
    }
}
