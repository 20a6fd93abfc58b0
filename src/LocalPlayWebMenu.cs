using UnityEngine;

public class LocalPlayWebMenu : Singleton<LocalPlayWebMenu>
{
    [SerializeField]
    private GameIntro _gameIntro;
    [SerializeField]
    private OptionsMenu _optionsMenu;

    /// <summary>
    /// Applies the saved bad-word filter level, hides the menu and runs the full intro.
    /// </summary>
    public void StartGame()
    {
        Singleton<ProfanityFilterManager>.Instance.ResetFilterType(SaveDataManager.Instance.GetGameSettings().profanityFilterType);
        _optionsMenu.gameObject.SetActive(false);
        _gameIntro.ShowIntro();
    }
}
