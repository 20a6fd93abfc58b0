using System;
using System.Collections.Generic;

/// <summary>
/// The settings the options pages edit. Defaults sit on the pages' steps.
/// </summary>
[Serializable]
public class GameSettings
{
    public int numberOfRounds = 5;
    public int enterDubTime = 60;
    public int voteTime = 30;
    public ProfanityFilterType profanityFilterType = ProfanityFilterType.Moderate;
    public bool badWordFilter = true;
    public bool negativeVo = true;
    public bool repeatClip;
    public bool delayBetweenDubs;
    public bool allowRankedVoting;
    public bool progressiveScoring;

    public bool allowClientManagement = true;
    public bool hideRoomCode;
    public bool kickInactiveAudienceMembers;
    public bool allowAudience = true;
    public bool requireTwitchLogin;
    public bool useTwitchIntegration;
    public bool twitchSelectsNextClip;
    public bool moderationEnabled;
    public string twitchChannel = "";

    /// <summary>
    /// Ids of the clip packs turned off; "default" stands for the standard clips.
    /// </summary>
    public List<string> disabledClipPacks = new List<string>();

    /// <summary>
    /// Integration counts as set up only when it is on and a channel has been given.
    /// </summary>
    public bool TwitchIntegrationSetup()
    {
        return useTwitchIntegration && !string.IsNullOrWhiteSpace(twitchChannel);
    }
}
