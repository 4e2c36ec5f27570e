public enum Language
{
    English,
    Danish,
}

/// <summary>
/// One instance holds the chosen language; the mute and unlock flags are shared statics.
/// </summary>
public class GameSettings
{
    private static GameSettings instance;

    public Language selectedLanguage = Language.English;

    public static bool musikMuted = false;
    public static bool effectsMuted = false;
    public static bool level2unlocked = false;
    public static bool level3unlocked = false;
    public static bool level4unlocked = false;
    public static bool levelRandomUnlocked = false;
    public static bool haveSpecial1 = false;

    public static GameSettings getInstance()
    {
        if (instance == null)
        {
            instance = new GameSettings();
        }
        return instance;
    }
}
