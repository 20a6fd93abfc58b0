using System.Collections.Generic;
using System.Linq;
using UnityEngine;

/// <summary>
/// A page's input: its buttons, which one is selected, and Submit, which clicks it while the
/// group is enabled.
/// </summary>
public class MenuButtonGroup : MonoBehaviour
{
    private List<MenuButton> _buttons = new List<MenuButton>();
    private int _selected;

    private void OnEnable()
    {
        StoreButtons(true);
    }

    /// <summary>
    /// Takes the active child buttons that are not disabled, in order; with updateDisplay the
    /// selection is shown on them again.
    /// </summary>
    public void StoreButtons(bool updateDisplay)
    {
        _buttons = GetComponentsInChildren<MenuButton>().Where(b => !b.IsDisabled()).ToList();
        if (_selected >= _buttons.Count)
            _selected = 0;
        if (updateDisplay)
            UpdateSelected(_selected);
    }

    public void UpdateSelected(int selected)
    {
        _selected = selected;
        for (int i = 0; i < _buttons.Count; i++)
            _buttons[i].UpdateDisplay(i == selected);
    }

    public void Submit()
    {
        if (!enabled || _selected >= _buttons.Count)
            return;

        _buttons[_selected].Click();
    }
}
