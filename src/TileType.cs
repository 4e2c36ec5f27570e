/// <summary>
/// Tile kinds; only Ball gets no behaviour in changeType.
/// </summary>
public enum TileType
{
    Neutral,
    Plant,
    Machine,
    Special,
    Ball,
}
