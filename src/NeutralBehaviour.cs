/// <summary>
/// Land that plants take: it keeps no flow, and when it dies the attacker takes it over.
/// </summary>
public class NeutralBehaviour : TileBehaviour
{
    public override void reciveFlow(float value)
    {
    }

    public override void resetFlow()
    {
    }

    internal override void onAttackReceived(TileScript attacker)
    {
    }

    internal override void onDeath(TileScript attacker)
    {
        _isDead = true;
        attacker.currentBehaviour.startTakeover(tileScript);
    }
}
