/*
 * Tests gaze input, where pointing the head at an object highlights it, fills the pointer and then
 * clicks. Look sets a gyro attitude that aims the head at a world point, and the following waits
 * give the dwell time. Menu buttons repeat their click while looked at, plain objects never click,
 * and looking at a seat moves the viewer there. A seat panel test checks that opening the panel
 * pauses the film.
 */
using System.Text.RegularExpressions;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class GazeTests : PlayerTest
{
    static Transform Head => GameObject.Find("Head").transform;
    static Transform Of(string name) => GameObject.Find(name).transform;
    /// <summary>
    /// Reads the fill of the CardboardPointer image, which shows how far the gaze has progressed
    /// toward a click.
    /// </summary>
    static float Fill => Find<Image>("CardboardPointer").fillAmount;

    /// <summary>Holds the phone so that the head (parentQuat x attitude x adjustQuat) faces the point.</summary>
    static void Look(Vector3 point)
    {
        // Solves the head rotation formula for attitude, with Euler(90, 90, 0) as the parent
        // rotation and the last factor as the inverse of the adjustment.
        Input.gyro.attitude = Quaternion.Inverse(Quaternion.Euler(90, 90, 0)) * Quaternion.LookRotation(point - Head.position) * new Quaternion(0, 0, -1, 0);
        // Two frames are run so that the assertions that follow see the head after the new
        // attitude.
        ConsolePlayer.Frame();
        ConsolePlayer.Frame();
    }

    [Fact]
    public void GazeHighlightsFillsThenClicksOnceAndLeaveRestores()
    {
        Enter("Cinema");
        Renderer target = Find<Renderer>("LightSwitch");
        Look(Of("LightSwitch").position);
        Run("wait 0.1");
        Assert.Equal(Color.red, target.material.color);
        // After 1.2 seconds the pointer is half filled and the light is still on, after 2.2
        // seconds it has clicked, and the light is still off at 4.2 seconds, so only one click
        // happened.
        Run("wait 1.1");
        Assert.InRange(Fill, 0.35f, 0.65f);
        Assert.True(GameObject.Find("Light").activeSelf);
        Run("wait 1");
        Assert.Null(GameObject.Find("Light"));
        Run("wait 2");
        Assert.Null(GameObject.Find("Light"));
        // Looking away turns the target white again and hides the pointer.
        Look(Of("mubu").position);
        Assert.Equal(Color.white, target.material.color);
        Assert.Null(GameObject.Find("CardboardPointer"));
    }

    [Fact]
    public void MenuButtonRepeatsAndPlainObjectsNeverClick()
    {
        Enter("Cinema");
        // 4.6 seconds is past the intro recentring, so the head now points where Look aims it.
        Run("wait 4.6");
        Look(Of("VolUpBtn").position);
        // Exactly one hover sound plays across 2.1 seconds of gazing, and one click raises the
        // volume from its start of 7 to 8.
        Assert.Single(Regex.Matches(Run("wait 2.1"), "Sound: hover"));
        Assert.True(Find<Button>("VolUpBtn").highlighted);
        Assert.Equal(8, Find<Slider>("VolumeSlider").value);
        Run("wait 1.7");
        // Continued gazing keeps clicking, and 1.7 seconds more brings the volume to 10.
        Assert.Equal(10, Find<Slider>("VolumeSlider").value);
        Look(Of("Poster").position);
        Assert.False(Find<Button>("VolUpBtn").highlighted);
        // The Poster is not clickable: the pointer stays visible at zero fill and the volume stays
        // the same.
        Run("wait 2.5");
        Assert.NotNull(GameObject.Find("CardboardPointer"));
        Assert.Equal(0, Fill);
        Assert.Equal(10, Find<Slider>("VolumeSlider").value);
    }

    [Fact]
    public void PickingASeatMovesTheViewerPersonAndMask()
    {
        Enter("Cinema");
        Run("click SeatsBtn");
        // Looking at row1/sit2 for 2.2 seconds picks it, so the viewer moves to Sit 1/sitPosition
        // 2 and the MASK to the seat.
        Look(Of("row1/sit2").position);
        Run("wait 2.2");
        Assert.Equal(Of("Sit 1/sitPosition 2").position.ToString(), Of("FirstPerson").position.ToString());
        Assert.Equal(Of("row1/sit2").position.ToString(), Of("MASK").position.ToString());
        // A seat can also be picked by clicking; the Person then takes the seat's position and
        // rotation, and the head faces mubu.
        Run("doubleclick", "click row2/sit3", "wait 1.1");
        Assert.Equal(Of("Sit 2/sitPosition 3").position.ToString(), Of("FirstPerson").position.ToString());
        Assert.Equal(Of("row2/sit3").position.ToString(), Of("Person").position.ToString());
        Assert.Equal(Of("row2/sit3").eulerAngles.ToString(), Of("Person").eulerAngles.ToString());
        Assert.Equal(Quaternion.LookRotation(Of("mubu").position - Head.position).eulerAngles.ToString(), Head.eulerAngles.ToString());
        Run("wait 0.1");
        // The seat picked earlier goes back to white.
        Assert.Equal(Color.white, Find<Image>("row1/sit2").color);
    }

    [Fact]
    public void SeatPanelPausesTheFilmAndClosesByShowOrHide()
    {
        Video("Film.mp4", 60000);
        Enter("Cinema");
        // The list needs 4.5 seconds to fill, and the film needs 1.1 seconds to start before the
        // seat panel opens and pauses it.
        Run("wait 4.5", "click Slot0/Open", "wait 1.1", "click SeatsBtn");
        MediaPlayerCtrl media = Find<MediaPlayerCtrl>("mubu");
        Assert.Equal(MediaPlayerCtrl.MEDIAPLAYER_STATE.PAUSED, media.GetCurrentState());
        Assert.True(media.IsDark);
        Run("click SeatAnimBtn");
        Assert.False(Find<Animator>("SeatPanel").GetBool("showZuoWei"));
        // Closing with SeatsBtn leaves the panel half shrunk at 0.5 seconds and gone by 1.1
        // seconds, and the film then plays again.
        Run("click SeatsBtn", "wait 0.5");
        Assert.InRange(Of("SeatPanel").localScale.y, 0.01f, 0.5f);
        Run("wait 0.6");
        Assert.Null(GameObject.Find("SeatPanel"));
        Assert.Equal(MediaPlayerCtrl.MEDIAPLAYER_STATE.PLAYING, media.GetCurrentState());
        Assert.False(media.IsDark);
        // Closing with CloseSeatsBtn takes longer: the panel is still there at 1.8 seconds and
        // gone by 2.1.
        Run("click SeatsBtn", "click CloseSeatsBtn", "wait 1.8");
        Assert.NotNull(GameObject.Find("SeatPanel"));
        Run("wait 0.3");
        Assert.Null(GameObject.Find("SeatPanel"));
    }
}
