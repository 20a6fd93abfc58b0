/*
 * Feeds lines of text to the scene's Censorship object and captures what it prints to the console,
 * then checks the ApplyBadWordFilter extension at each filter level. The extension returns a pair:
 * the filtered text and whether anything was starred. The ProfanityFilterManager instance holds
 * the current level, and that level persists after the scene run ends.
 */
using System;
using System.IO;
using Xunit;

public class CensorshipTests : SceneTest
{
    private static string[] RunCensorshipTest(params string[] lines)
    {
        // The console is redirected so the scene's logging can be read back; the finally block
        // restores the old writer even if the scene throws.
        var output = Console.Out;
        var log = new StringWriter();
        Console.SetOut(log);
        try
        {
            Get<CensorshipTest>("Censorship").text = lines;
            Commands.Find("Censorship").SetActive(true);
            Wait(1f);
        }
        finally
        {
            Console.SetOut(output);
        }
        // Every logged line ends in a newline, so the split leaves a final empty element, which is
        // why each expected array ends in "".
        return log.ToString().Split(Environment.NewLine);
    }

    [Fact]
    public void LogsEachLineAtModerateThenStrictAndLeavesStrict()
    {
        Assert.Equal(new[]
        {
            "MODERATE",
            "Damn, that's SHIT - Damn, that's ****",
            "Hellish hell - Hellish hell",
            "",
            "STRICT",
            "Damn, that's SHIT - ****, that's ****",
            "Hellish hell - Hellish ****",
            "",
            ""
        }, RunCensorshipTest("Damn, that's SHIT", "Hellish hell"));
        // The filter is left at strict, so "hell" on its own is starred and reported as changed.
        Assert.Equal(("****", true), "hell".ApplyBadWordFilter());
    }

    [Fact]
    public void EmptyTextLogsOnlyTheHeadersAndBlankLines()
    {
        Assert.Equal(new[] { "MODERATE", "", "STRICT", "", "" }, RunCensorshipTest());
    }

    [Fact]
    public void EachLevelStarsWholeWordsOfItsListsInAnyCase()
    {
        var filter = ProfanityFilterManager.Instance;
        filter.ResetFilterType(ProfanityFilterType.None);
        Assert.Equal(("shit, Сука", false), "shit, Сука".ApplyBadWordFilter());

        filter.ResetFilterType(ProfanityFilterType.Moderate);
        // Only whole words are starred: "shitty" keeps its letters, and "damn" is on the strict
        // list but not on the moderate one.
        Assert.Equal(("****, ****, shitty, damn", true), "shit, Сука, shitty, damn".ApplyBadWordFilter());
        Assert.Equal(("damn crap", false), "damn crap".ApplyBadWordFilter());

        filter.ResetFilterType(ProfanityFilterType.Strict);
        Assert.Equal(("**** ****, ******", true), "DAMN crap, дерьмо".ApplyBadWordFilter());
    }
}
