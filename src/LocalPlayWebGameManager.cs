/*
 * Counts rounds for local play: starts at zero, and each SetNextRoundState adds one.
 */
using UnityEngine;

public class LocalPlayWebGameManager : PunCallbackSingleton<LocalPlayWebGameManager>
{
    private int _round;

    public void SetNextRoundState()
    {
        _round++;
    }

    public int GetRound()
    {
        return _round;
    }
}
