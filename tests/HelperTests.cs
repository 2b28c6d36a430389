/*
 * These tests check the smaller scene scripts through the scenes that hold them: the character and
 * vehicle pickers, the follow camera, mouse look, orbiting and uprighting objects, the siren
 * lights, the hand IK, the loading bar and the screen logger. Positions and angles are compared
 * with Near, because they come out of floating-point transform math.
 */
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class HelperTests : GameTest
{
    /// <summary>
    /// Passes when the two vectors are less than 0.01 apart; on failure the message shows both.
    /// </summary>
    static void Near(Vector3 expected, Vector3 actual) => Assert.True(Vector3.Distance(expected, actual) < 0.01f, expected + " != " + actual);

    [Fact]
    public void LoadPlayerShowsTheChosenCharacterOrPutsItsMaterialInItsSlot()
    {
        // With character 2, CharacterSelection shows Character2. In GamePlay both the truck and
        // the robot carry Paint2 as their second material.
        GameConstants.activeCharacter = 2;
        Load("CharacterSelection");
        Assert.True(Shown("Character2"));
        Assert.False(Shown("Character1"));
        var gpm = Play(1);
        Assert.Equal(new[] { "TruckBody", "Paint2" }, gpm.truckModel.GetComponent<MeshRenderer>().materials.Select(m => m.name));
        Assert.Equal(new[] { "RobotBody", "Paint2" }, gpm.robot.GetComponent<SkinnedMeshRenderer>().materials.Select(m => m.name));
    }

    [Fact]
    public void TheLargeCarIsForCharacterOneAndTheSmallCarForAnyOther()
    {
        // The reset leaves the default character in place, which shows the large car; character 3
        // shows the small one.
        Load("VehicleSelection");
        Assert.True(Shown("LargeCar") && !Shown("SmallCar"));
        GameConstants.activeCharacter = 3;
        Load("VehicleSelection");
        Assert.True(Shown("SmallCar") && !Shown("LargeCar"));
    }

    [Fact]
    public void TheCarCameraFollowsBehindAndAboveItsTarget()
    {
        var gpm = Play(9);
        // After ten seconds the camera sits 5 above and 10 behind the truck. Its forward is (0,
        // -0.5, 1) divided by sqrt(1.25) ≈ 1.118, about (0, -0.447, 0.894), which points from that
        // offset straight at the truck.
        Wait(10);
        var truck = gpm.player.transform.position;
        Near(truck + new Vector3(0, 5, -10), gpm.mainCam.transform.position);
        Near(new Vector3(0, -0.5f, 1) * (1 / (float)Math.Sqrt(1.25)), gpm.mainCam.transform.forward);
        var follow = gpm.mainCam.GetComponent<SmoothFollowCSharp>();
        // With no target, the camera stays where it was put.
        follow.target = null;
        gpm.mainCam.transform.position = Vector3.zero;
        Frame();
        Near(Vector3.zero, gpm.mainCam.transform.position);
    }

    [Fact]
    public void TheRobotCameraTurnsWithTheMouseWithinItsLimits()
    {
        var gpm = Play(1);
        var look = gpm.roboCam.GetComponent<SmoothMouseLook>();
        Assert.True(gpm.roboCam.GetComponent<Rigidbody>().freezeRotation);
        (Input.axes["Mouse X"], Input.axes["Mouse Y"]) = (2, 1);
        Frame();
        Near(new Vector3(345, 30, 0), gpm.roboCam.transform.localEulerAngles);
        Input.axes["Mouse Y"] = 10;
        Frame();
        Near(new Vector3(300, 30, 0), gpm.roboCam.transform.localEulerAngles);
        // In X-only mode, X 1 moves the yaw to 45 and the pitch reads 0.
        look.axes = SmoothMouseLook.RotationAxes.MouseX;
        (Input.axes["Mouse X"], Input.axes["Mouse Y"]) = (1, 1);
        Frame();
        Near(new Vector3(0, 45, 0), gpm.roboCam.transform.localEulerAngles);
    }

    [Fact]
    public void MovingThingsOrbitFaceTheirTargetAndStayUpright()
    {
        var gpm = Play(9);
        var helicopter = Find("Helicopter").transform;
        var start = helicopter.position;
        Wait(0.9f);
        // After 0.9 s the helicopter is at the point across the origin from where it started, with
        // y at 0.
        Near(new Vector3(-start.x, 0, -start.z), helicopter.position);
        gpm.arrow.SetActive(true);
        // Both objects are tilted on x and z; after one frame the tilt is gone. The traffic car
        // keeps its yaw of 45, the tram is turned to 90 and the arrow faces 90.
        Find("TrafficCar").transform.localEulerAngles = new Vector3(10, 45, 5);
        Find("Tram").transform.localEulerAngles = new Vector3(10, 45, 5);
        Frame();
        Near(new Vector3(0, 90, 0), gpm.arrow.transform.eulerAngles);
        Near(new Vector3(0, 45, 0), Find("TrafficCar").transform.localEulerAngles);
        Near(new Vector3(0, 90, 0), Find("Tram").transform.localEulerAngles);
    }

    [Fact]
    public void TheSirenLightsStepThroughTheirFourPatterns()
    {
        Play(9);
        var cycle = new[] { "1000", "1100", "0010", "0011" };
        // Twenty frames are sampled and runs of the same pattern are collapsed, so only the
        // changes remain.
        var seen = Enumerable.Range(0, 20)
            .Select(i => { Frame(); return string.Concat(Enumerable.Range(1, 4).Select(n => Shown("SirenLight" + n) ? "1" : "0")); }).ToList();
        var steps = seen.Where((p, i) => i == 0 || p != seen[i - 1]).ToList();
        int first = Array.IndexOf(cycle, steps[0]);
        // The cycle may start at any pattern. Five steps make sure the wrap from the fourth
        // pattern back to the first is checked; for example 1100, 0010, 0011, 1000, 1100.
        Assert.True(steps.Count >= 5);
        for (int i = 0; i < steps.Count; i++) Assert.Equal(cycle[(first + i) % 4], steps[i]);
    }

    [Fact]
    public void TheRightHandReachesForItsTarget()
    {
        var gpm = Play(1);
        var animator = gpm.robot.GetComponent<Animator>();
        // The right hand's IK weight is 1 and its goal is placed on IKTarget.
        Assert.Equal(1, animator.GetIKPositionWeight(AvatarIKGoal.RightHand));
        Near(Find("IKTarget").transform.position, animator.GetIKPosition(AvatarIKGoal.RightHand));
    }

    [Fact]
    public void TheLoadingBarFills()
    {
        Play(9);
        var bar = Find("LoadingBar").GetComponent<Image>();
        float before = bar.fillAmount;
        Wait(1);
        // The bar is partly filled after 1 s and full by 6 s.
        Assert.True(bar.fillAmount > before && bar.fillAmount < 1);
        Wait(5);
        Assert.Equal(1, bar.fillAmount);
    }

    [Fact]
    public void MyTestLogsWhenItsScreenIsEnabledAndDisabled()
    {
        var gpm = Play(9);
        gpm.pausePanel.SetActive(true);
        // EndsWith checks that enabling or disabling the panel wrote the last log line.
        Assert.EndsWith("Screen Enabled" + Environment.NewLine, Log);
        gpm.pausePanel.SetActive(false);
        Assert.EndsWith("Screen Disabled" + Environment.NewLine, Log);
    }
}
