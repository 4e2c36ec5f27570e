using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// One per level: counts the tiles by type and sends the flow of every plant.
/// </summary>
public class TileController : MonoBehaviour
{
    private static TileController instance;

    /// <summary>
    /// A key for every TileType. It is refilled in place, so a reference to it stays current.
    /// </summary>
    public Dictionary<TileType, int> tileCount = new Dictionary<TileType, int>();

    void Awake()
    {
        instance = this;
        InputController.youWonThegame = false;
        InputController.youLostThegame = false;
        clearCount();
    }

    private void clearCount()
    {
        foreach (TileType type in Enum.GetValues(typeof(TileType)))
        {
            tileCount[type] = 0;
        }
    }

    public static TileController getInstance(bool create)
    {
        if (instance == null && create)
        {
            new GameObject("TileController").AddComponent<TileController>();
        }
        return instance;
    }

    /// <summary>
    /// Resets every tile's flow, then lets each plant send its own, from the highest tile down, so
    /// that the flow from above has arrived before a tile sends it on.
    /// </summary>
    public static void updateFlow(bool recount)
    {
        TileScript[] tiles = (TileScript[])FindObjectsOfType(typeof(TileScript));
        if (recount)
        {
            TileController con = getInstance(true);
            con.clearCount();
            foreach (TileScript ts in tiles)
            {
                con.tileCount[ts.currentType]++;
            }
        }
        foreach (TileScript ts in tiles)
        {
            // A tile that has not started has no behaviour yet; its own Start sends the flow again.
            if (ts.currentBehaviour == null && ts.currentType != TileType.Ball)
                return;
        }
        foreach (TileScript ts in tiles)
        {
            if (ts.currentBehaviour != null)
                ts.currentBehaviour.resetFlow();
        }
        Array.Sort(tiles, delegate(TileScript a, TileScript b) { return b.tileHeight.CompareTo(a.tileHeight); });
        foreach (TileScript ts in tiles)
        {
            PlantBehaviour plant = ts.currentBehaviour as PlantBehaviour;
            if (plant != null)
                plant.flowObject.sendFlow(ts.neighbors);
        }
    }
}
