/*
 * A base for tile behaviours that have health. receiveAttack takes the damage, tells the subclass,
 * and calls onDeath once health is zero or less; after the dead flag is set, later attacks are
 * ignored. Subclasses set that flag themselves, and init must first bind the tile.
 */
using UnityEngine;

public abstract class Attackable : MonoBehaviour
{
    public TileScript tileScript;
    protected Transform thisTransform;
    /// <summary>
    /// 100 is the most a tile has.
    /// </summary>
    public float _health = 100f;
    protected bool _isDead = false;
    public bool rotateObject = false;

    public bool isDead
    {
        get { return _isDead; }
    }

    public virtual void init(TileScript ts)
    {
        tileScript = ts;
        thisTransform = ts.transform;
    }

    public void receiveAttack(TileScript attacker, float damage)
    {
        if (_isDead)
            return;
        _health -= damage;
        onAttackReceived(attacker);
        if (_health <= 0)
            onDeath(attacker);
    }

    public void receiveHeal(float value)
    {
        // Healing is capped at 100, so 95 plus 10 gives 100.
        _health = Mathf.Min(_health + value, 100f);
    }

    internal abstract void onAttackReceived(TileScript attacker);

    internal abstract void onDeath(TileScript attacker);

    public virtual void startTakeover(TileScript tileToTakeover)
    {
    }
}
