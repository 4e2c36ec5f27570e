/*
 * Runs a plant tile. init attaches a PlantAnimationSetup to the tile's model and creates the
 * plant's FlowObject. Start plays the spawn animation and, three seconds later, starts four loops:
 * flowSpawner draws flow particles, attackCoroutine damages neighbours at a rate set by total
 * flow, healCoroutine heals from it, and checkForHostiles tracks a Machine neighbour once per
 * second. When the plant dies, the tile waits for the death animation, takes the attacker's type,
 * and the attacker starts its takeover.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class PlantBehaviour : TileBehaviour
{
    public FlowObject flowObject;
    private GameObject flowObjectPrefab;
    public PlantAnimationSetup plantAnimation;
    /// <summary>
    /// This flag and hostileTile are assigned only in setHostileNeighbourDetected, which keeps them
    /// in step.
    /// </summary>
    private bool hostileNeighbourDetected = false;

    private TileScript hostileTile = null;

    public bool EnemyNeighbourExists { get { return hostileTile != null; } }

    public override void init(TileScript ts)
    {
        // The lines after base.init read tileScript, so the base call comes first.
        base.init(ts);
        flowObjectPrefab = Resources.Load("FlowObject") as GameObject;
        plantAnimation = tileScript.model.gameObject.AddComponent<PlantAnimationSetup>();
        flowObject = ScriptableObject.CreateInstance<FlowObject>();
        flowObject.onCreate(this, tileScript);
    }

    // Use this for initialization
    private void Start()
    {
        StartCoroutine(delayStart());
        plantAnimation.playSpawn();
    }

    private IEnumerator delayStart()
    {
        //Wait for the animation spawn to finish
        yield return new WaitForSeconds(3.0f);
        // The four loops start only after this delay, so a new plant neither attacks, heals nor
        // sends flow during its first three seconds.
        StartCoroutine(flowSpawner());
        StartCoroutine(attackCoroutine());
        StartCoroutine(healCoroutine());
        StartCoroutine(checkForHostiles());
    }

    internal override void onDeath(TileScript attacker)
    {
        // Once dead, the heal and attack loops end, and the flow and particle methods return
        // without acting.
        _isDead = true;
        if (attacker == null)
        {
            Debug.LogError("Plant killed by 'null'... how do??");
        }

        float deathTime = plantAnimation.playDeath();

        StartCoroutine(delayKill(deathTime, attacker.currentType, attacker));
    }

    public override void startTakeover(TileScript tileToTakeover)
    {
        StartCoroutine(delayTakeover(tileToTakeover, 3));
    }

    private IEnumerator delayTakeover(TileScript tileToTakeover, float delay)
    {
        yield return new WaitForSeconds(delay);
        tileToTakeover.changeType(TileType.Plant);
    }

    private IEnumerator delayKill(float time, TileType type, TileScript attacker)
    {
        
        yield return new WaitForSeconds(time);
        // The attacker's currentType is read when the wait ends, not when the death began.
        tileScript.changeType(attacker.currentType);
        attacker.currentBehaviour.startTakeover(this.tileScript);
        InputController.didIWinNow();
        TileController.updateFlow(true);
    }

    private IEnumerator healCoroutine()
    {
        while (Application.isPlaying)
        {
            if (isDead)
                break;
            // Heals 1% of total flow every 0.2 s: a total of 3 gives 0.03 per tick, or 0.15 per
            // second.
            receiveHeal(flowObject.getTotalFlow() * 0.01f);
            yield return new WaitForSeconds(0.2f);
        }
    }

    private IEnumerator attackCoroutine()
    {
        while (Application.isPlaying)
        {
            if (isDead)
                break;
            float flow = flowObject.getTotalFlow();
            // With flowGeneration at its initial 3 and no incoming flow, the total is exactly 3,
            // so the plant attacks rather than idles.
            if (flow < 3)
            {
                plantAnimation.startPassive();
            }
            else
            {
                flow = scale(flow, 0.5f, 2f);
                doAttack(flow);
            }
            // flow is below 3 in the passive branch, so the wait is over 1.3 s; while attacking it is
            // scaled to about 0.67 up to 2.17, so the wait runs from 6 s down to about 1.8 s.
            yield return new WaitForSeconds(4 * (1 / flow));
        }
    }

    private float scale(float current, float min = 0.5f, float max = 2f)
    {
        // The total is clamped to 3 to 30 and divided by 27 / (max - min), which is 18 by default,
        // and then min is added: 12 gives 12 / 18 + 0.5, about 1.17.
        current = Mathf.Min(current, 30);
        current = Mathf.Max(current, 3);
        return current / (27f / (max - min)) + min;
    }

    public void Update()
    {
        if (hostileTile == null)
            return;
        Debug.DrawLine(thisTransform.position, hostileTile.gameObject.transform.position, Color.green);
    }

    private void doAttack(float speed = 1)
    {
        if (isDead)
            return;

        // A lower Neutral neighbour with a behaviour is hit and ends the round, so the Machine
        // attack and its animation are skipped that round. Any Special neighbour met before it is
        // hit as well. Each hit is 20% of total flow.
        foreach (TileScript ts in this.tileScript.neighbors)
        {
            if (ts.currentType == TileType.Neutral)
            {
                if (ts.tileHeight - this.tileScript.tileHeight < 0 && ts.currentBehaviour != null)
                {
                    ts.currentBehaviour.receiveAttack(this.tileScript, flowObject.getTotalFlow() * 0.2f);
                    return;
                }
            }
            else if (ts.currentType == TileType.Special)
            {
                ts.currentBehaviour.receiveAttack(this.tileScript, flowObject.getTotalFlow() * 0.2f);
            }
        }

        if (hostileTile != null)
        {
            // A tracked tile that is no longer a Machine, such as one taken over, is dropped and
            // not attacked.
            if (hostileTile.currentType != TileType.Machine)
            {
                setHostileNeighbourDetected(null);
                return;
            }
            hostileTile.currentBehaviour.receiveAttack(this.tileScript, flowObject.getTotalFlow() * 0.2f);
            // speed only sets the attack animation's pace; the damage does not depend on it.
            plantAnimation.playAttack(speed);
        }
    }

    public IEnumerator setAttackRotation(TileScript machine)
    {
        Vector3 tempPos = machine.transform.position;

        // The target keeps the model's own height, so the model turns only about the vertical
        // axis.
        Vector3 targetPos = new Vector3(tempPos.x, tileScript.model.transform.position.y, tempPos.z);

        Quaternion rotation = Quaternion.LookRotation(targetPos - tileScript.model.transform.position);

        // The target is recomputed each step, so a moving machine is followed. The loop ends
        // within 0.03 degrees, and rotateObject, cleared by rotateTowards, is set back to true.
        while (Quaternion.Angle(this.tileScript.model.transform.rotation, rotation) > 0.03f)
        {

            tempPos = machine.transform.position;
            targetPos = new Vector3(tempPos.x, tileScript.model.transform.position.y, tempPos.z);
            rotation = Quaternion.LookRotation(targetPos - tileScript.model.transform.position);

            // A factor of 5 × frame time closes about a twelfth of the remaining angle per frame
            // at 60 fps.
            tileScript.model.transform.rotation = Quaternion.Lerp(tileScript.model.transform.rotation, rotation, Time.deltaTime * 5f);
            yield return new WaitForSeconds(Time.deltaTime);
        }
        rotateObject = true;
    }

    public override void reciveFlow(float value)
    {
        if (isDead)
            return;
        flowObject.addIncomingFlow(value);
    }

    public override void resetFlow()
    {
        if (isDead)
            return;
        flowObject.resetFlow();
    }

    private void sendFlowToCloud()
    {
        if (isDead)
            return;
        GameObject go = Instantiate(flowObjectPrefab, thisTransform.position + Vector3.up * 3.7f, thisTransform.rotation) as GameObject;
        go.transform.parent = thisTransform;
        FlowMovement flo = go.AddComponent<FlowMovement>();
        flo.init(FlowMovement.WhereDoWeGo.sky, this.tileScript, raiseStart: 3.5f, raiseEnd: 3.5f);
        // Each particle adds 0.5 while the value is below 100: from 99.8 it reaches 100.3, and the
        // next call sets it to 100.
        if (Cloud.cloudPower < 100)
            Cloud.cloudPower += 0.5f;
        else
            Cloud.cloudPower = 100;
    }

    private void dontSendFlowDoSomeHealingInstead()
    {
        if (isDead)
            return;
        GameObject go = Instantiate(flowObjectPrefab, thisTransform.position + Vector3.up * 3.7f, thisTransform.rotation) as GameObject;
        go.transform.parent = thisTransform;
        FlowMovement flo = go.AddComponent<FlowMovement>();
        flo.init(FlowMovement.WhereDoWeGo.hoverThisTile, this.tileScript, raiseStart: 3.5f, raiseEnd: 3.5f);

        // A fixed 0.6 heal per particle; flowSpawner calls this only when a Machine is adjacent
        // and there is no tile to send flow to.
        this.receiveHeal(0.6f);
    }

    private void sendFlowGraphics(TileScript target)
    {
        if (isDead)
            return;
        GameObject go = Instantiate(flowObjectPrefab, transform.position + Vector3.up * 3.7f, transform.rotation) as GameObject;
        go.transform.parent = transform;
        FlowMovement flo = go.AddComponent<FlowMovement>();

        // With an override tile, the particle takes the tornado route to that tile, and target is
        // ignored.
        if (flowObject.overrideTile != null)
        {
            flo.init(FlowMovement.WhereDoWeGo.toTornado, this.tileScript, flowObject.overrideTile, raiseStart: 3.7f, raiseEnd: 3.7f);
        }
        else
            flo.init(FlowMovement.WhereDoWeGo.anotherTile, this.tileScript, target, raiseStart: 3.5f, raiseEnd: 3.5f);
    }

    private IEnumerator checkForHostiles()
    {
        while (Application.isPlaying)
        {
            bool foundHostile = false;
            foreach (TileScript neighbour in tileScript.neighbors)
            {
                if (neighbour.currentType == TileType.Machine)
                {
                    setHostileNeighbourDetected(neighbour);
                    foundHostile = true;
                    break;
                }
            }
            if (!foundHostile)
            {
                setHostileNeighbourDetected(null);
            }
            yield return new WaitForSeconds(1);
        }
        Debug.LogWarning("CHECK FOR HOSTILES BROKEN. This should not happen! :)");
    }

    private void setHostileNeighbourDetected(TileScript hostile)
    {
        bool newValue = hostile != null;
        // Acts only when the state flips between none and some hostile. If a different Machine
        // replaces the tracked one while one is still present, hostileTile is left unchanged.
        if (hostileNeighbourDetected == newValue)
            return;

        hostileNeighbourDetected = newValue;
        hostileTile = hostile;

        if (hostileNeighbourDetected)
        {
            plantAnimation.startDefend();
            rotateTowards(hostile);
        }
        else
            plantAnimation.startPassive();
    }

    void OnDrawGizmos()
    {
        if (hostileTile == null)
            return;
        Gizmos.color = Color.green;
        Gizmos.DrawLine(thisTransform.position, hostileTile.transform.position);
    }

    private IEnumerator doEndgameFlow()
    {
        while (Application.isPlaying)
        {
            // Passing the plant's own tile sends each particle back to this tile, unless an
            // override tile is set.
            this.sendFlowGraphics(tileScript);
            yield return new WaitForSeconds(Random.Range(0.3f, 2f));
        }
    }

    private IEnumerator flowSpawner()
    {
        List<TileScript> tilesToSendFlowTo = null;

        int count = 0;

        float totalFlow = 0;

        while (Application.isPlaying)
        {
            if (InputController.youWonThegame || InputController.youLostThegame)
            {
                // After a win or a loss, this loop ends and doEndgameFlow takes over for the rest
                // of play.
                StartCoroutine(this.doEndgameFlow());
                break;
            }

            // The receivers and the total come from the last FlowObject.sendFlow; this loop only
            // draws particles and does not move flow.
            tilesToSendFlowTo = flowObject.getTilesToSendFlowTo();

            count = tilesToSendFlowTo.Count;

            totalFlow = flowObject.getTotalFlow();

            if (tilesToSendFlowTo.Count == 0)
            {
                if (hostileNeighbourDetected)
                    dontSendFlowDoSomeHealingInstead();
                else
                    sendFlowToCloud();
            }
            else
            {
                // Each round, one random receiver gets a particle, so each receiver gets roughly 1
                // in count of them.
                TileScript tile = tilesToSendFlowTo[Random.Range(0, tilesToSendFlowTo.Count)];
                this.sendFlowGraphics(tile);
            }
            // Total 6 with 2 receivers waits 4 / 6, about 0.67 s; with 10 receivers it waits 4 /
            // (6 / 2), about 1.33 s.
            yield return new WaitForSeconds(4 / (totalFlow / Mathf.Max(count * 0.2f, 1)));
        }
    }

    internal override void onAttackReceived(TileScript attacker)
    {
        plantAnimation.playDamage();
    }

    public void rotateTowards(TileScript tile)
    {
        rotateObject = false;
        StartCoroutine(setAttackRotation(tile));
    }
}
