/*
 * The garbage tests activate a location's garbage scene and wait simulated seconds while the
 * civilian and the truck animate, then check panels and objective texts. The fire tests spray the
 * fire a given number of times. What a finished pickup or fire leads to depends on the level: on
 * level 5 one pickup completes the level, while levels 3 and 6 have a second location handled by
 * garbageScene2 and GT2.
 */
using UnityEngine;
using Xunit;

public class GarbageAndFireTests : GameTest
{
    // The civilian of that location walks to its truck and back; then the pick button shows and the garbage is picked up.
    static void PickUp(GamePlayManager gpm, bool second)
    {
        (second ? gpm.garbageScene2 : gpm.garbageScene).SetActive(true);
        // Nine seconds cover the civilian's walk, after which that location's pick button must be
        // showing.
        Wait(9);
        Assert.True((second ? gpm.pickGarbageBtn2 : gpm.pickGarbageBtn).activeSelf);
        (second ? gpm.GT2 : gpm.GT).pickUpGarbage();
        // Drop comes 7.1 s after the pickup and the return 8.4 s after that, 15.5 s in all; 16.5 s
        // leaves a second to spare.
        Wait(16.5f);
    }

    [Fact]
    public void PickingUpGarbageHangsTheCanDropsItAndReturnsToTheGame()
    {
        var gpm = Play(1);
        gpm.garbageScene.SetActive(true);
        // These objects are hidden here so the test can show that finishing the pickup brings them
        // back.
        foreach (var hidden in new[] { gpm.player, gpm.mainCam, gpm.mainCanvas, gpm.traffic }) hidden.SetActive(false);
        Wait(9);
        Assert.False(Shown("Civilian"));
        Assert.True(gpm.pickGarbageBtn.activeSelf);
        gpm.GT.pickUpGarbage();
        // The pickup hangs the trash can from the truck's hooks.
        Assert.Same(gpm.GT.hooks.transform, gpm.GT.trashCan.transform.parent);
        Assert.True(gpm.GT.GetComponent<Animator>().GetBool("isPick"));
        Assert.False(gpm.pickGarbageBtn.activeSelf);
        Wait(7.1f);
        Assert.True(gpm.GT.GetComponent<Animator>().GetBool("isDrop"));
        Wait(8.4f);
        Assert.False(Shown("GarbageScene"));
        Assert.True(Shown("Truck") && Shown("CarCamera") && Shown("MainCanvas") && Shown("Traffic"));
        Assert.Equal("Now Go to Junk Yard and dump the garbage !", gpm.dialogScript.objText.text);
    }

    [Fact]
    public void LevelThreeEndsAfterItsSecondPickup()
    {
        var gpm = Play(3);
        PickUp(gpm, false);
        // On level 3 the first pickup only sets the next objective; the level is not yet complete.
        Assert.Equal("Now collect garbage from one other location !", gpm.dialogScript.objText.text);
        Assert.False(Shown("LevelCompletePanel"));
        PickUp(gpm, true);
        Assert.True(Shown("LevelCompletePanel"));
    }

    [Fact]
    public void LevelFiveEndsAfterItsPickupAndLevelSixShowsItsNextObjectiveAfterTheSecond()
    {
        PickUp(Play(5), false);
        Assert.True(Shown("LevelCompletePanel"));
        var gpm = Play(6);
        PickUp(gpm, false);
        // On level 6 the first pickup shows no objective box. The second pickup shows the
        // junk-yard objective.
        Assert.False(Shown("ObjectiveBox"));
        PickUp(gpm, true);
        Assert.Equal("Now Go to Junk Yard and dump the garbage !", gpm.dialogScript.objText.text);
    }

    [Fact]
    public void CiviliansWalkTheirPathThenHandOverToTheFirstTruckThenTheSecond()
    {
        var gpm = Play(6);
        gpm.garbageScene.SetActive(true);
        Wait(1);
        // After 1 s the civilian's z is between 7.5 and 8.5. At 3.5 s it is walking in reverse,
        // and at 6.2 s it is back between 5.5 and 7.
        Assert.InRange(Find("Civilian").transform.position.z, 7.5f, 8.5f);
        Wait(2.5f);
        Assert.True(gpm.GT.civilian.GetComponent<MyWayPoint>().reverse);
        Assert.True(gpm.GT.civilian.GetComponent<Animator>().GetBool("isWalking"));
        Wait(2.7f);
        Assert.InRange(Find("Civilian").transform.position.z, 5.5f, 7);
        // Activating the second scene sets GT2's civilian reversing too.
        gpm.garbageScene2.SetActive(true);
        Wait(3.5f);
        Assert.True(gpm.GT2.civilian.GetComponent<MyWayPoint>().reverse);
    }

    [Fact]
    public void TheFireWeakensWithHitsAndGoingOutCompletesTheLevel()
    {
        var gpm = Play(1);
        // Spray counts add up: 25 hits leave the fire high, 26 make it medium, 51 make it low, and
        // 101 put it out.
        Program.Spray(25);
        Assert.True(Shown("FireHigh"));
        Program.Spray(1);
        Assert.True(Shown("FireMedium") && !Shown("FireHigh"));
        Program.Spray(25);
        Assert.True(Shown("FireLow") && !Shown("FireMedium"));
        Program.Spray(50);
        Assert.False(Shown("FireLow"));
        // At 2.6 s after the fire goes out the robot and the canvas are hidden; by 6.6 s the
        // complete panel shows.
        Wait(2.6f);
        Assert.False(Shown("Robot") || Shown("MainCanvas"));
        Wait(4);
        Assert.True(Shown("LevelCompletePanel"));
    }

    [Fact]
    public void OnLevelFiveTheFirstFireGivesTheNextObjectiveAndTheSecondCompletes()
    {
        var gpm = Play(5);
        // 101 hits put out the first fire. After 6.6 s the next objective and both arrows show,
        // and hitCount is back to 0, so the second fire also needs 101 hits.
        Program.Spray(101);
        Wait(6.6f);
        Assert.Equal("Now extinguish the city shop", gpm.dialogScript.objText.text);
        Assert.True(Shown("Arrow") && Shown("Arrow2") && Shown("MainCanvas"));
        Assert.Equal(0, GameConstants.hitCount);
        Assert.False(Shown("LevelCompletePanel"));
        Program.Spray(101);
        Wait(6.6f);
        Assert.True(Shown("LevelCompletePanel"));
    }
}
