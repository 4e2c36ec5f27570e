/// <summary>
/// A shared count of tile sounds playing, starting at zero.
/// </summary>
public class TileSound
{
    public static int soundsPlaying = 0;
}
