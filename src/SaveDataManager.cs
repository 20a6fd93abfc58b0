/// <summary>
/// Holds the game settings for the run; nothing is written to disk.
/// </summary>
public class SaveDataManager : Singleton<SaveDataManager>
{
    private readonly GameSettings _gameSettings = new GameSettings();

    public GameSettings GetGameSettings()
    {
        return _gameSettings;
    }
}
