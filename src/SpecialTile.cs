/*
 * A tile that collects the flow sent to it and ignores attacks. Once the collected flow exceeds
 * flowGoal, it sets GameSettings.haveSpecial1 and the lost flag and turns itself into a Plant
 * tile.
 */
using UnityEngine;

public class SpecialTile : TileBehaviour
{
    private float flow = 0;
    public float flowGoal = 29f;

    // Use this for initialization
    void Start()
    {
        _health = 100f;
    }

    // Update is called once per frame
    void Update()
    {
        Debug.Log("flow: " + flow);
        // The comparison is strict, and flow keeps adding up until resetFlow clears it.
        if (flow > flowGoal)
        {
            Debug.Log("here");
            goalReached();
        }
    }

    void goalReached()
    {
        GameSettings.haveSpecial1 = true;
        InputController.youLostThegame = true;
        onDeath(null);
    }

    internal override void onAttackReceived(TileScript attacker)
    {

    }

    internal override void onDeath(TileScript attacker)
    {
        // Only a null attacker, as goalReached passes, converts the tile.
        if (attacker == null)
            tileScript.changeType(TileType.Plant);
    }

    public override void reciveFlow(float value)
    {
        flow += value;
    }

    public override void resetFlow()
    {
        flow = 0;
    }
}
