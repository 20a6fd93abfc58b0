using System;
using UnityEngine;

/// <summary>
/// A modal over the streaming page; its close button calls Close.
/// </summary>
public class ModerationModal : MonoBehaviour
{
    private Action _closing;
    private Action _closed;

    public void Display(Action closing, Action closed)
    {
        _closing = closing;
        _closed = closed;
        gameObject.SetActive(true);
    }

    public virtual void Close()
    {
        _closing?.Invoke();
        gameObject.SetActive(false);
        _closed?.Invoke();
    }
}
