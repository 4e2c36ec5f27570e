/*
 * Covers flow, combat and win/lose rules of tiles in the level scenes. The tests treat
 * Program.addTile's arguments as grid x, grid y, height and tile type. Each test places tiles,
 * runs one frame so their behaviours exist, adjusts health or goals directly, and advances time
 * with Player.Run. It then checks tile types, flow values, FlowMovement particles,
 * InputController's win/lose flags, unlock flags and ambience sources.
 */
using UnityEngine;
using Xunit;

public class TileTests
{
    private static FlowObject flow(TileScript tile)
    {
        // Throws if the tile's behaviour is not a PlantBehaviour, so it is only called on plant
        // tiles.
        return ((PlantBehaviour)tile.currentBehaviour).flowObject;
    }

    [Fact]
    public void flowGoesToLowerNeighboursSplitEvenlyFromTheTopDownNotToMachinesOrBalls()
    {
        Scenes.load("level1");
        TileScript right = Program.addTile(1, 0, 2, TileType.Plant);
        TileScript below = Program.addTile(2, 0, 1, TileType.Plant);
        TileScript top = Program.addTile(0, 0, 3, TileType.Plant);
        TileScript left = Program.addTile(-1, 0, 2, TileType.Plant);
        Program.addTile(0, 1, 1, TileType.Machine);
        Program.addTile(0, -1, 1, TileType.Ball);
        Player.Frame(0.02f);
        // The highest tile receives no flow. Machine and ball neighbours get none, so the two
        // equal-height side tiles split evenly at 1.5 each, and the lowest tile ends with 4.5.
        Assert.Equal(0f, flow(top).getIncomingFlow());
        Assert.Equal(1.5f, flow(left).getIncomingFlow());
        Assert.Equal(1.5f, flow(right).getIncomingFlow());
        Assert.Equal(4.5f, flow(below).getIncomingFlow());

        Player.Run(3.1f);
        bool travelled = false;
        // Passes if any particle is travelling from the right tile to the lower tile.
        foreach (FlowMovement particle in (FlowMovement[])Object.FindObjectsOfType(typeof(FlowMovement)))
            travelled |= particle.flowDeparting == right && particle.flowDestination == below;
        Assert.True(travelled);
    }

    [Fact]
    public void withNoLowerNeighbourFlowRisesToTheCloudAndParticlesAreRemoved()
    {
        Scenes.load("level1");
        Program.addTile(0, 0, 1, TileType.Plant);
        // With no lower neighbour, a particle exists by 3.5 seconds and then rises by more than
        // one unit within one more second.
        Player.Run(3.5f);
        FlowMovement particle = Scenes.find<FlowMovement>();
        float startY = particle.transform.position.y;
        Player.Run(1);
        Assert.True(particle.transform.position.y > startY + 1);
        Player.Run(25.5f);
        Assert.True(Cloud.cloudPower >= 10);
        // After about 30 seconds the cloud has gathered at least 10 power, while only 1 to 4
        // particles remain, showing that risen particles are removed.
        Assert.InRange(Scenes.count(typeof(FlowMovement)), 1, 4);
    }

    [Fact]
    public void aPlantTakesALowerNeutralNeighbourButNotAHigherOne()
    {
        Scenes.load("level1");
        Program.addTile(0, 0, 2, TileType.Plant);
        TileScript land = Program.addTile(1, 0, 1, TileType.Neutral);
        TileScript higher = Program.addTile(-1, 0, 3, TileType.Neutral);
        Player.Frame(0.02f);
        // Low health lets the plant kill both neutrals quickly; only the lower one is expected to
        // be taken.
        land.currentBehaviour._health = 0.5f;
        higher.currentBehaviour._health = 0.5f;
        Player.Run(5);
        Assert.True(land.currentBehaviour.isDead);
        // At 5 seconds the dead tile is still Neutral; it becomes a Plant by 7 seconds.
        Assert.Equal(TileType.Neutral, land.currentType);
        Player.Run(2);
        Assert.Equal(TileType.Plant, land.currentType);
        Assert.Equal(TileType.Neutral, higher.currentType);
    }

    [Fact]
    public void aMachineKillsAPlantWhoseTileBecomesAMachineAndTheLastPlantLoses()
    {
        Scenes.load("level1");
        TileScript tile = Program.addTile(0, 0, 1, TileType.Plant);
        Program.addTile(1, 0, 1, TileType.Machine);
        Player.Frame(0.02f);
        tile.currentBehaviour._health = 1.5f;
        Player.Run(1.1f);
        // Health goes from 1.5 to 0.5 within 1.1 seconds, so one point of damage lands in that
        // span.
        Assert.Equal(0.5f, tile.currentBehaviour._health);
        Player.Run(1);
        Assert.Equal(TileType.Machine, tile.currentType);
        // The killed plant was the only plant, so the game is lost rather than won.
        Assert.True(InputController.youLostThegame);
        Assert.False(InputController.youWonThegame);
        Assert.True(Scenes.source("loseAmbienceClip").isPlaying);
    }

    [Fact]
    public void theLastMachinesDeathWinsUnlocksTheNextLevelAndParticlesRise()
    {
        Scenes.load("level3");
        TileScript tile = Program.addTile(0, 0, 2, TileType.Plant);
        TileScript near = Program.addTile(1, 0, 1, TileType.Machine);
        TileScript far = Program.addTile(5, 5, 1, TileType.Machine);
        Player.Frame(0.02f);
        near.currentBehaviour._health = 0.5f;
        Player.Run(10);
        Assert.Equal(TileType.Neutral, near.currentType);
        // One machine is still alive, so killing the near one does not win yet.
        Assert.False(InputController.youWonThegame);

        // A 100-point attack kills the far machine directly and ends the game.
        far.currentBehaviour.receiveAttack(tile, 100);
        Assert.True(InputController.youWonThegame);
        Assert.True(GameSettings.level4unlocked);
        // Winning level3 unlocks level4 only.
        Assert.False(GameSettings.levelRandomUnlocked);
        Assert.True(Scenes.source("winAmbienceClip").isPlaying);
        Player.Run(3.5f);
        Assert.Equal(TileType.Plant, near.currentType);
        FlowMovement particle = Scenes.find<FlowMovement>();
        float y = particle.transform.position.y;
        Player.Run(1);
        // Particles rise two units per second, checked to two decimal places.
        Assert.Equal(y + 2, particle.transform.position.y, 2);
    }

    [Fact]
    public void attacksStopAtDeathAndHealingStopsAtFullHealth()
    {
        Scenes.load("level1");
        TileScript land = Program.addTile(0, 0, 1, TileType.Neutral);
        TileScript tile = Program.addTile(1, 0, 2, TileType.Plant);
        Player.Frame(0.02f);
        Attackable target = land.currentBehaviour;
        target.receiveHeal(50);
        // Healing from any level stops at the 100 cap.
        Assert.Equal(100f, target._health);
        target.receiveAttack(tile, 60);
        Assert.False(target.isDead);
        target.receiveAttack(tile, 40);
        // 60 plus 40 damage brings health exactly to zero, which counts as dead.
        Assert.True(target.isDead);
        target.receiveAttack(tile, 40);
        // An attack on a dead target leaves health at 0 instead of going negative.
        Assert.Equal(0f, target._health);
    }

    [Fact]
    public void specialTilePastItsFlowGoalSetsHaveSpecialLosesAndBecomesAPlant()
    {
        Scenes.load("level1");
        Program.addTile(0, 0, 2, TileType.Plant);
        TileScript special = Program.addTile(1, 0, 1, TileType.Special);
        Player.Frame(0.02f);
        // Two frames let the special tile start up and receive flow from the higher plant.
        Player.Frame(0.02f);
        Assert.Equal(TileType.Special, special.currentType);
        ((SpecialTile)special.currentBehaviour).flowGoal = 2.9f;
        // With the goal lowered to 2.9, the next frame is expected to pass it, set haveSpecial1,
        // mark the game lost and turn the tile into a Plant.
        Player.Frame(0.02f);
        Assert.True(GameSettings.haveSpecial1);
        Assert.True(InputController.youLostThegame);
        Assert.Equal(TileType.Plant, special.currentType);
    }
}
