using System.Collections;
using UnityEngine;

/// <summary>
/// Keeps no flow and hits every plant neighbour each attackInterval seconds. When it dies its tile
/// turns neutral and the attacker takes it over.
/// </summary>
public class MachineBehaviour : TileBehaviour
{
    public float attackInterval = 1f;
    public float attackDamage = 1f;

    void Start()
    {
        StartCoroutine(attackCoroutine());
    }

    private IEnumerator attackCoroutine()
    {
        while (!isDead)
        {
            yield return new WaitForSeconds(attackInterval);
            foreach (TileScript ts in tileScript.neighbors)
            {
                if (ts.currentType == TileType.Plant && !isDead)
                    ts.currentBehaviour.receiveAttack(tileScript, attackDamage);
            }
        }
    }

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
        tileScript.changeType(TileType.Neutral);
        attacker.currentBehaviour.startTakeover(tileScript);
        InputController.didIWinNow();
    }
}
