/*
 * Abstract base for tile behaviours. It adds the flow interface and a set of neighbour types, and
 * its removal stops the component's coroutines before TileDeleter.deleteScript receives it.
 */
using System.Collections.Generic;
using UnityEngine;

public abstract class TileBehaviour : Attackable
{
    public abstract void reciveFlow(float value);

    public abstract void resetFlow();

    /// <summary>
    /// hasNeighbour only reads this set; this class never adds to it.
    /// </summary>
    protected HashSet<TileType> internalNeighbourTypes = new HashSet<TileType>();

    public bool hasNeighbour(TileType type)
    {
        return internalNeighbourTypes.Contains(type);
    }

    public void deleteBehaviour()
    {
        StopAllCoroutines();
        TileDeleter.deleteScript(this);
    }
}
