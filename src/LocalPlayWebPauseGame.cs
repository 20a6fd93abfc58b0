using UnityEngine;

/// <summary>
/// Pauses local play. The pause menu is an object of its own, so it stays up while this object is
/// switched off.
/// </summary>
public class LocalPlayWebPauseGame : Singleton<LocalPlayWebPauseGame>
{
    [SerializeField]
    private GameObject _pauseMenu;

    /// <summary>
    /// Pauses the game unless it is paused already.
    /// </summary>
    public static void CheckPause()
    {
        if (Time.timeScale == 0f)
            return;

        Time.timeScale = 0f;
        Instance._pauseMenu.SetActive(true);
    }
}
