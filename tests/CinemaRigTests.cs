/*
 * Drives the cinema rig through the console commands of PlayerTest. Logging in passes through a
 * loading scene into the cinema, the gyro turns the head, keys switch the light and panels, and a
 * double-click locks the view on the screen. Each command runs one frame, so a "wait" advances
 * game time before an assertion reads the scene. The assertions check state after set amounts of
 * elapsed time, so their order and waits depend on each other.
 */
using System.Text.RegularExpressions;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class CinemaRigTests : PlayerTest
{
    /// <summary>
    /// Split on newlines, each entry runs as its own command followed by a frame; the closing "wait
    /// 1" lets one second pass before the loading scene is checked.
    /// </summary>
    const string logIn = "type UserName 13800138000\ntype Password 123456\nclick LogInBtn\nwait 1";

    /// <summary>
    /// A property, so the Head object is looked up again on each use instead of keeping a Transform
    /// from before a scene load.
    /// </summary>
    static Transform Head => GameObject.Find("Head").transform;

    [Fact]
    public void LoadingScreenLeadsIntoTheCinemaWhichLeavesOrQuits()
    {
        string printed = Run(logIn.Split('\n'));
        Assert.Equal("LoadScene", Application.loadedLevelName);
        // The label must be exactly two digits and a percent sign, such as "42%", so "5%" and
        // "100%" would both fail.
        Assert.Matches(@"^\d\d%$", Find<Text>("ProgressLabel").text);
        Assert.Equal("Cinema", Find<RawImage>("Picture").texture.name);
        Assert.Contains("Sound: Cinema", printed);
        Run("wait 1.5");
        Assert.Equal(ScreenOrientation.LandscapeLeft, Screen.orientation);
        Assert.Null(GameObject.Find("ProgressLabel"));
        Assert.NotNull(GameObject.Find("ContinueLabel"));
        // The loading scene is still up 8.5 seconds after the label changed, and it reaches Cinema
        // within the next 1.5.
        Run("wait 7");
        Assert.Equal("LoadScene", Application.loadedLevelName);
        Run("wait 1.5");
        Assert.Equal("Cinema", Application.loadedLevelName);
        Run("click LogOutBtn");
        Assert.Equal("LogIn", Application.loadedLevelName);
        // Enter loads Cinema directly, without the login and loading screens.
        Enter("Cinema");
        Run("click QuitBtn");
        Assert.True(ConsolePlayer.HasQuit);
    }

    [Fact]
    public void NoSecondLoadStartsWhileOneIsUnderWay()
    {
        Run(logIn.Split('\n'));
        // A load of LogIn is requested while the cinema load runs, and the run is expected to
        // still be in LoadScene 11 seconds later.
        LoadSceneCtrl.LoadSceneWithLoading("LogIn");
        Run("wait 11");
        Assert.Equal("LoadScene", Application.loadedLevelName);
    }

    [Fact]
    public void GyroTurnsTheHeadThenTheIntroRecentresIt()
    {
        Enter("Cinema");
        Run("gyro -30 270 270", "wait 0.1");
        // The gyro reading "-30 270 270" should give a local yaw of 30 degrees, compared to one
        // decimal place.
        Assert.Equal(30, Head.localEulerAngles.y, 1);
        Assert.Equal(0, Head.localEulerAngles.x, 1);
        Run("wait 4.5");
        // LerpAngle with t = 1 maps the yaw into -180..180, so a recentred yaw of 359.96 becomes
        // -0.04 and rounds to 0.
        Assert.Equal(0, Mathf.LerpAngle(0, Head.localEulerAngles.y, 1), 1);
        Run("gyro 0 270 270", "wait 0.1");
        // Returning the gyro to 0 gives 330, which shows that the -30 recentring offset stays
        // applied.
        Assert.Equal(330, Head.localEulerAngles.y, 1);
    }

    [Fact]
    public void WithoutGyroscopeTheHeadStaysLevelAndGazeIsOff()
    {
        // This is set before Enter so that scene start-up already sees no gyroscope.
        SystemInfo.supportsGyroscope = false;
        Enter("Cinema");
        Run("gyro -30 270 270", "wait 0.1");
        // Formatted strings are compared so that each component is rounded and tiny float noise
        // does not fail the test.
        Assert.Equal(Quaternion.identity.eulerAngles.ToString(), Head.localEulerAngles.ToString());
        Assert.False(Find<UIClick>("FirstPerson").enabled);
        Assert.Null(GameObject.Find("CardboardPointer"));
    }

    [Fact]
    public void KeysToggleLightAndPanelAndDoubleClickLocksOnTheScreen()
    {
        Enter("Cinema");
        Renderer pointer = Find<Renderer>("PhyPoint");
        GameObject light = GameObject.Find("Light");
        Run("key Backspace");
        Assert.False(light.activeSelf);
        // Backspace switches the light off and darkens the pointer while its alpha stays at 118;
        // Escape restores both.
        Assert.Equal((Color)new Color32(20, 20, 20, 118), pointer.material.color);
        Run("key Escape");
        Assert.True(light.activeSelf);
        Assert.Equal((Color)new Color32(235, 235, 235, 118), pointer.material.color);
        Run("key Home");
        Assert.Null(GameObject.Find("ClickUI"));
        // Menu reopens the panel and the head is turned 30 degrees away, so the double-click has
        // to swing it back to face mubu.
        Run("key Menu", "gyro -30 270 270", "wait 0.1", "doubleclick");
        Assert.False(Find<GyroCtrl>("Head").enabled);
        Assert.False(Find<UIClick>("FirstPerson").enabled);
        Assert.Equal(Quaternion.LookRotation(GameObject.Find("mubu").transform.position - Head.position).eulerAngles.ToString(), Head.eulerAngles.ToString());
        Assert.Equal(1, Find<Text>("LockTip").color.a);
        Run("wait 3.7");
        // The lock tip begins fully opaque and has faded to zero within 3.7 seconds.
        Assert.Equal(0, Find<Text>("LockTip").color.a, 3);
        Run("doubleclick");
        Assert.True(Find<GyroCtrl>("Head").enabled);
        Assert.True(Find<UIClick>("FirstPerson").enabled);
    }
}
