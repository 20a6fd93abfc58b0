using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;

/// <summary>
/// Holds the bad words of the current filter level, read from the word lists in StreamingAssets:
/// Moderate uses the moderate list, Strict adds the strict list's milder words, None has no words.
/// </summary>
public class ProfanityFilterManager : Singleton<ProfanityFilterManager>
{
    private const string MODERATE_LIST = "bad-words-moderate.txt";
    private const string STRICT_LIST = "bad-words-strict.txt";

    private Regex _badWords;

    public void ResetFilterType(ProfanityFilterType type)
    {
        var words = new List<string>();
        if (type != ProfanityFilterType.None)
            words.AddRange(ReadList(MODERATE_LIST));
        if (type == ProfanityFilterType.Strict)
            words.AddRange(ReadList(STRICT_LIST));

        _badWords = words.Count == 0 ? null : new Regex(@"\b(" + string.Join("|", words.Select(Regex.Escape)) + @")\b", RegexOptions.IgnoreCase);
    }

    public (string, bool) Filter(string text)
    {
        if (_badWords == null)
            return (text, false);

        var found = false;
        var filtered = _badWords.Replace(text, match =>
        {
            found = true;
            return new string('*', match.Length);
        });
        return (filtered, found);
    }

    private static IEnumerable<string> ReadList(string fileName)
    {
        return File.ReadAllLines(Path.Combine(Application.streamingAssetsPath, fileName)).Select(l => l.Trim()).Where(l => l.Length > 0);
    }
}
