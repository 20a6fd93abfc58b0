/*
 * A serializable pair of a player's name and score.
 */
using System;

[Serializable]
public class LeaderboardEntry
{
    public string name;
    public int score;
}
