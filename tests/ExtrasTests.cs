/*
 * Covers the first-use guide, the menu countdown, sound playback, sharing and the visuals of the
 * login panel and progress slider. The base constructor stores FirstUse as 6, so FirstUse()
 * deletes that key and restarts before the guide tests. Waits are timed against the menu and guide
 * timers, so the order of the steps matters. FloatPair lets tuple assertions compare float fields
 * within a tolerance.
 */
using System.IO;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class ExtrasTests : PlayerTest
{
    /// <summary>
    /// GameObject.Find returns only active objects, so an inactive object counts as not shown.
    /// </summary>
    static bool Shown(string name) => GameObject.Find(name) != null;

    void FirstUse()
    {
        // The key must be removed before Start, because Start keeps PlayerPrefs and the program
        // would otherwise treat the user as having seen the guide.
        PlayerPrefs.DeleteKey("FirstUse");
        Start();
        Enter("Cinema");
    }

    [Fact]
    public void GuideTipsFollowOneAnotherThenEndAndResetBringsThemBack()
    {
        FirstUse();
        Assert.True(Shown("GuideOnly") && Shown("Tip0/TipImage"));
        Run("wait 1.1");
        Assert.Equal("5", Find<Text>("LeftCount").text);
        for (int i = 0; i < 5; i++)
        {
            // Tip 1 needs 1.6 seconds before the next tip appears and the others need 0.6; when i
            // is 4, no Tip5 is expected, so the check expects false.
            Run("click Tip" + i + "/TipBtn", i == 1 ? "wait 1.6" : "wait 0.6");
            Assert.False(Shown("Tip" + i + "/TipImage"));
            Assert.Equal(i < 4, Shown("Tip" + (i + 1) + "/TipImage"));
        }
        // Going through all five tips stores FirstUse as 6 and switches the helper off.
        Assert.Equal(6, PlayerPrefs.GetInt("FirstUse"));
        Assert.False(UserHelper.GetInstance().showHelper);
        // After the reset, logging out returns to the login screen, where the guide toggle is on
        // again and Tip0 reappears on the next visit to the cinema.
        Run("click ResetGuideBtn", "click LogOutBtn", "wait 0.05");
        Assert.True(Find<Toggle>("GuideToggle").isOn);
        Enter("Cinema");
        Assert.True(Shown("Tip0/TipImage"));
    }

    [Fact]
    public void SkipEndsTheGuideAndItsMenuStays()
    {
        FirstUse();
        // With the guide running, the menu is still shown after 9.1 seconds, and the head keeps
        // its 30 degree turn until about half a second later.
        Run("click HideMenuBtn", "gyro -30 270 270", "wait 9.1");
        Assert.True(Shown("Menu"));
        Assert.Equal(30, Find<Transform>("Head").localEulerAngles.y, 1);
        Run("wait 0.5");
        Assert.Equal(0, Mathf.LerpAngle(0, Find<Transform>("Head").localEulerAngles.y, 1), 1);
        Run("click SkipBtn");
        Assert.False(Shown("Tip0/TipImage"));
        // Skipping stores the same value of 6 as finishing the guide does.
        Assert.Equal(6, PlayerPrefs.GetInt("FirstUse"));
        // Start restarts the program with the prefs kept, so the toggle comes up off and no guide
        // appears.
        Start();
        Run("wait 0.05");
        Assert.False(Find<Toggle>("GuideToggle").isOn);
        Enter("Cinema");
        Assert.False(Shown("GuideOnly") || Shown("Tip0/TipImage"));
    }

    [Fact]
    public void CountdownRunsToMinusOneAndTheMenuHidesAfterEightSeconds()
    {
        Enter("Cinema");
        Run("click HideMenuBtn", "wait 1.1");
        Assert.Equal("4", Find<Text>("LeftCount").text);
        Text right = Find<Text>("RightCount");
        // At 6.2 seconds the right counter has reached -1 and the countdown is hidden; at 8.3
        // seconds the menu is shrinking, and by 9.3 seconds it is gone.
        Run("wait 5.1");
        Assert.Equal("-1", right.text);
        Assert.False(Shown("Countdown"));
        Run("wait 2.1");
        Assert.True(Find<Transform>("Menu").localScale.y < 1);
        Run("wait 1");
        Assert.False(Shown("Menu"));
        Run("click MenuBtn", "wait 1.1");
        Assert.Equal(Vector3.one.ToString(), Find<Transform>("Menu").localScale.ToString());
    }

    [Fact]
    public void SoundsPlayByClipOrNameMuteSkipsAsyncAndMusicToggles()
    {
        Enter("Cinema");
        Assert.Contains("Sound: click", Run("click StopBtn"));
        // PlaySound returns true for known names and false for an unknown one, and nothing about
        // the unknown name is printed in the next frame.
        Assert.True(GlobalSoundPlayer.PlaySound("hover") && GlobalSoundPlayer.PlaySound("Cinema"));
        Assert.False(GlobalSoundPlayer.PlaySound("unknown"));
        Assert.DoesNotContain("unknown", Run("wait 0.05"));
        Find<AudioSource>("Main Camera").mute = true;
        // With the camera's source muted, PlaySoundAsync returns false.
        Assert.False(GlobalSoundPlayer.PlaySoundAsync("hover"));
        Run("click MusicBtn");
        Assert.True(Find<AudioSource>("Music").isPlaying);
        Run("click MusicBtn");
        Assert.False(Find<AudioSource>("Music").isPlaying);
    }

    [Fact]
    public void ShareSendsTheAppWithItsIconCopiedOnce()
    {
        // folder is the persistent data path set up by the base constructor.
        string icon = Path.Combine(folder, "VRCinema.png");
        Enter("Cinema");
        Assert.True(File.Exists(icon));
        // The icon is overwritten and the scene entered again; the text that stays afterwards
        // shows an existing icon is not copied over.
        File.WriteAllText(icon, "kept");
        Enter("Cinema");
        string printed = Run("click ShareBtn");
        Assert.Equal("kept", File.ReadAllText(icon));
        Assert.Contains("image=" + icon, printed);
        Assert.Contains("share result :", printed);
    }

    [Fact]
    public void SliderEdgesFadeTheMirroredImageAndEditingRaisesThePanel()
    {
        Run("click UserName", "wait 0.5");
        // Focusing the user name field raises the panel to y 300 within half a second, and typing
        // brings it back to 0.
        Assert.Equal(300, Find<Transform>("LogInPanel").localPosition.y, 1);
        Run("type UserName 1", "wait 0.5");
        Assert.Equal(0, Find<Transform>("LogInPanel").localPosition.y, 1);
        Enter("Cinema");
        Image fill = Find<Image>("ProgressFill");
        Run("slide ProgressSlider 0.05");
        // Near the left edge the fill starts from origin 1, and near the right edge from origin 0,
        // with the same amount of 0.2/0.3, about 0.667, at both edges.
        Assert.Equal((1, 0.2f / 0.3f), (fill.fillOrigin, fill.fillAmount), new FloatPair());
        Run("slide ProgressSlider 0.95");
        Assert.Equal((0, 0.2f / 0.3f), (fill.fillOrigin, fill.fillAmount), new FloatPair());
        Assert.Equal(fill.fillAmount, Find<Image>("ProgressGlow").fillAmount);
        Run("slide ProgressSlider 0.5");
        Assert.Equal(1, fill.fillAmount);
        // Once the fill is disabled, the glow and smoke are gone one frame later.
        fill.enabled = false;
        Run("wait 0.05");
        Assert.False(Find<Image>("ProgressGlow").enabled || Shown("Smoke"));
    }

    /// <summary>
    /// Compares the int exactly and the float within 1e-4; hashing uses only the int, so pairs that
    /// compare equal also hash equal.
    /// </summary>
    class FloatPair : System.Collections.Generic.IEqualityComparer<(int, float)>
    {
        public bool Equals((int, float) a, (int, float) b) => a.Item1 == b.Item1 && System.Math.Abs(a.Item2 - b.Item2) < 1e-4;
        public int GetHashCode((int, float) v) => v.Item1;
    }
}
