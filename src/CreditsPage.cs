/*
 * Base for one credits page: a set of Graphics that fade together, plus a hold time. Reset gathers
 * the graphics once through the virtual StoreText, makes them transparent and activates the page.
 * FadeText is a coroutine that lerps their alpha over scaled time.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class CreditsPage : MonoBehaviour
{
    [SerializeField]
    private float _holdTime = 4f;

    protected Graphic[] _graphics;

    public void Reset()
    {
        // _graphics stays null until Reset runs, so FadeText and SetAlpha need Reset first.
        if (_graphics == null)
            StoreText();

        SetAlpha(0f);
        gameObject.SetActive(true);
    }

    protected virtual void StoreText()
    {
        _graphics = GetComponentsInChildren<Graphic>();
    }

    public IEnumerator FadeText(float start, float end, float time)
    {
        float elapsed = 0f;

        while (elapsed <= time)
        {
            // Time.deltaTime stops at timeScale 0. The clamped Lerp makes the overshooting final
            // frame land exactly on end.
            elapsed += Time.deltaTime;
            SetAlpha(Mathf.Lerp(start, end, elapsed / time));
            yield return null;
        }
    }

    protected void SetAlpha(float alpha)
    {
        for (int i = 0; i < _graphics.Length; i++)
            _graphics[i].SetAlpha(alpha);
    }

    /// <summary>
    /// Seconds the page stays up after fading in (inspector, default 4).
    /// </summary>
    public float GetWaitTime()
    {
        return _holdTime;
    }
}
