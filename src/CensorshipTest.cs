/*
 * On start, waits briefly, sets the shared profanity filter to Strict, then logs every string in
 * the text array filtered first under Moderate and then under Strict, waiting 0.1 seconds after
 * each mode change.
 */
using System.Collections;
using UnityEngine;

public class CensorshipTest : MonoBehaviour
{
    public string[] text;

    private void Start()
    {
        StartCoroutine(Init());
    }

    private IEnumerator Init()
    {
        yield return Yielders.Get(0.1f);
        
        Singleton<ProfanityFilterManager>.Instance.ResetFilterType(ProfanityFilterType.Strict);
        
        yield return Yielders.Get(0.1f);
        
        StartCoroutine(DelayFilter());
    }
    
    private IEnumerator DelayFilter()
    {
        Debug.Log("MODERATE");
        
        Singleton<ProfanityFilterManager>.Instance.ResetFilterType(ProfanityFilterType.Moderate);
        
        yield return Yielders.Get(0.1f);

        OutputFilters();

        
        Debug.Log("STRICT");
        
        Singleton<ProfanityFilterManager>.Instance.ResetFilterType(ProfanityFilterType.Strict);
        
        yield return Yielders.Get(0.1f);

        OutputFilters();
    }

    private void OutputFilters()
    {
        foreach (var e in text)
        {
            // Logs the original beside the first tuple item returned by the filter.
            Debug.Log(e + " - " + e.ApplyBadWordFilter().Item1);
        }
        
        // The empty entry separates the Moderate and Strict runs.
        Debug.Log("");
    }
}
