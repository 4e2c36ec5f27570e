/*
 * Holds a tile's height, type, neighbours and model, and the one behaviour that matches its type.
 * Start passes the type set beforehand to changeType, so the behaviour exists only after the tile
 * has started. Until then TileController.updateFlow stops early whenever it meets such a tile.
 */
using System.Collections.Generic;
using UnityEngine;

public class TileScript : MonoBehaviour
{
    public float tileHeight;
    public TileType currentType;
    public TileBehaviour currentBehaviour;
    public List<TileScript> neighbors;
    public Transform model;

    void Start()
    {
        changeType(currentType);
    }

    /// <summary>
    /// Swaps the behaviour for the one of the new type (a ball has none), then recounts and
    /// resends the flow.
    /// </summary>
    public void changeType(TileType type)
    {
        if (currentBehaviour != null)
            currentBehaviour.deleteBehaviour();
        currentType = type;
        // Cleared first, so a Ball, which has no case below, is left with no behaviour.
        currentBehaviour = null;
        switch (type)
        {
            case TileType.Plant:
                currentBehaviour = gameObject.AddComponent<PlantBehaviour>();
                break;
            case TileType.Machine:
                currentBehaviour = gameObject.AddComponent<MachineBehaviour>();
                break;
            case TileType.Neutral:
                currentBehaviour = gameObject.AddComponent<NeutralBehaviour>();
                break;
            case TileType.Special:
                currentBehaviour = gameObject.AddComponent<SpecialTile>();
                break;
        }
        // init binds the behaviour to this tile before updateFlow sends any flow through it.
        if (currentBehaviour != null)
            currentBehaviour.init(this);
        TileController.updateFlow(true);
    }
}
