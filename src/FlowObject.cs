/*
 * Keeps one plant's flow: incoming flow gathered from other tiles, plus a generation amount that
 * all plants share. sendFlow passes the total on and records the receivers, which PlantBehaviour
 * uses to draw particles toward them.
 */
using UnityEngine;
using System.Collections.Generic;

[System.Serializable]
public class FlowObject : ScriptableObject
{
    private TileScript tile;
    public float incomingFlow;
    public TileScript overrideTile = null;
    private List<TileScript> list = new List<TileScript>();
    private List<TileScript> tilesToSendFlowTo = new List<TileScript>();

    /// <summary>
    /// Static, so a change alters the generation of every plant at once.
    /// </summary>
    public static float _flowGeneration = 3.0f;

    public static float flowGeneration
    {
        get { return _flowGeneration; }
        set { _flowGeneration = value; }
    }

    public float regenFactor = 1;

    public void onCreate(PlantBehaviour pb, TileScript tileScript)
    {
        this.tile = tileScript;
    }

    /// <summary>
    /// This is the live list; the next sendFlow clears and refills it.
    /// </summary>
    public List<TileScript> getTilesToSendFlowTo()
    {
        return tilesToSendFlowTo;
    }

    public float getTotalFlow()
    {
        return getIncomingFlow() + flowGeneration;
    }

    public float getIncomingFlow()
    {
        return incomingFlow;
    }

    public void resetFlow()
    {
        incomingFlow = 0f;
    }

    public void addIncomingFlow(float flow)
    {
        incomingFlow += flow;
    }

    public void sendFlow(List<TileScript> neighbours)
    {
        tilesToSendFlowTo.Clear();
        list.Clear();

        // The override tile receives the whole total, and the neighbours get none.
        if (overrideTile != null)
        {
            overrideTile.currentBehaviour.reciveFlow(flowGeneration + incomingFlow);
            tilesToSendFlowTo.Add(overrideTile);
            return;
        }
        
        foreach (TileScript neighbour in neighbours)
        {
            // Only strictly lower tiles that are neither Ball nor Machine take flow, so flow runs
            // downhill.
            if (neighbour.tileHeight < tile.tileHeight && neighbour.currentType != TileType.Ball && neighbour.currentType != TileType.Machine)
            {
                list.Add(neighbour);
            }
        }

        this.tilesToSendFlowTo = list;

        if (list.Count == 0)
        {
            return;
        }
        // Even split: generation 3 plus incoming 6 over three lower neighbours gives each 3. With
        // no lower neighbour, nothing is passed on.
        foreach (TileScript neighbour in list)
        {
            neighbour.currentBehaviour.reciveFlow((flowGeneration + incomingFlow) / list.Count);
        }
    }
}
