using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Cached wait instructions, one per duration, so coroutines do not allocate a new one each time.
/// </summary>
public static class Yielders
{
    private static readonly Dictionary<float, WaitForSeconds> _waits = new Dictionary<float, WaitForSeconds>();

    public static WaitForSeconds Get(float seconds)
    {
        if (!_waits.TryGetValue(seconds, out var wait))
        {
            wait = new WaitForSeconds(seconds);
            _waits[seconds] = wait;
        }
        return wait;
    }
}
