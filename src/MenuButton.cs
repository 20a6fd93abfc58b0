using System;
using TMPro;
using UnityEngine;

/// <summary>
/// A menu entry: its label shows whether it is selected, and a click runs the action the scene gave
/// it, unless it is disabled.
/// </summary>
public class MenuButton : MonoBehaviour
{
    [SerializeField]
    protected TMP_Text _text;
    [SerializeField]
    private Color _normalColor = Color.white;
    [SerializeField]
    private Color _selectedColor = new Color(1f, 0.8f, 0f);
    [SerializeField]
    private Action _onClick;

    private bool _disabled;

    public void SetColors(Color normal, Color selected)
    {
        _normalColor = normal;
        _selectedColor = selected;
    }

    public void SetDisabled(bool disabled)
    {
        _disabled = disabled;
    }

    public bool IsDisabled()
    {
        return _disabled;
    }

    public void UpdateDisplay(bool selected)
    {
        _text.color = selected ? _selectedColor : _normalColor;
    }

    public virtual void Click()
    {
        if (_disabled)
            return;

        _onClick?.Invoke();
    }
}
