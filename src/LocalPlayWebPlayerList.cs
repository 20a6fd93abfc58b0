using TMPro;
using UnityEngine;

/// <summary>
/// Lists the players who have joined, one name a line.
/// </summary>
public class LocalPlayWebPlayerList : Singleton<LocalPlayWebPlayerList>
{
    [SerializeField]
    private TMP_Text _playerNames;

    public void Clear()
    {
        _playerNames.text = "";
    }
}
