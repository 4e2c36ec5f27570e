using UnityEngine;

public static class InputController
{
    public delegate void RectFunction(Rect rect);

    public static bool youWonThegame = false;
    public static bool youLostThegame = false;

    /// <summary>
    /// Told of each rect that isMouseOverWithDelegate finds the pointer over, unless the rect is
    /// among RectExceptions.
    /// </summary>
    public static RectFunction returnFunction;
    public static Rect[] RectExceptions = new Rect[0];

    /// <summary>
    /// The pointer is in screen coordinates with y up, the rect in GUI coordinates with y down.
    /// </summary>
    public static bool isMouseOver(Rect rect)
    {
        Vector3 mouse = Input.mousePosition;
        return rect.Contains(new Vector2(mouse.x, Screen.height - mouse.y));
    }

    public static bool isMouseOverWithDelegate(Rect rect)
    {
        bool over = isMouseOver(rect);
        if (over && System.Array.IndexOf(RectExceptions, rect) < 0 && returnFunction != null)
            returnFunction(rect);
        return over;
    }

    /// <summary>
    /// With no machine left the game is won and the next level unlocks; with no plant left it is
    /// lost. Nothing changes once it is won or lost.
    /// </summary>
    public static void didIWinNow()
    {
        if (youWonThegame || youLostThegame)
            return;
        TileController con = TileController.getInstance(true);
        if (con.tileCount[TileType.Machine] == 0)
        {
            youWonThegame = true;
            MainAudio.winGame();
            switch (Application.loadedLevelName)
            {
                case "level1":
                    GameSettings.level2unlocked = true;
                    break;
                case "level2":
                    GameSettings.level3unlocked = true;
                    break;
                case "level3":
                    GameSettings.level4unlocked = true;
                    break;
                case "level4":
                    GameSettings.levelRandomUnlocked = true;
                    break;
            }
        }
        else if (con.tileCount[TileType.Plant] == 0)
        {
            youLostThegame = true;
            MainAudio.loseGame();
        }
    }
}
