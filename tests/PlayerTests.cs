/*
 * Tests the phone video list and playback, using MP4 headers written into storage by Video so that
 * each file has a known duration. The list shows five slots per page, and each picture comes from
 * a PNG with the same name, a cache file, or a 512-wide default. The playback test works through
 * seeking, pause, volume, 3D mode and stop, checking the time label, state and darkening after
 * each step. Start, end and missing file edge cases are covered in a separate test.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class PlayerTests : PlayerTest
{
    static string Name(int slot) => Find<Text>("LocalList/Slot" + slot + "/Name").text;
    static Texture Picture(int slot) => Find<RawImage>("LocalList/Slot" + slot + "/Picture").texture;
    static MediaPlayerCtrl Media => Find<MediaPlayerCtrl>("mubu");
    static string Time => Find<Text>("TimeLabel").text;

    [Fact]
    public void PhoneVideosShowInPagesOfFiveWithPictures()
    {
        for (int i = 1; i <= 7; i++) Video("v" + i + ".mp4", 1000);
        // A 30 by 20 PNG named like v1.mp4 becomes v1's picture.
        File.WriteAllBytes(Path.Combine(storage, "v1.png"), new Texture2D(30, 20).EncodeToPNG());
        Enter("Cinema");
        Run("wait 4.5");
        Assert.Equal(new[] { "v1.mp4", "v2.mp4", "v3.mp4", "v4.mp4", "v5.mp4" }, new[] { 0, 1, 2, 3, 4 }.Select(Name));
        Assert.Equal(30, Picture(0).width);
        // v2 has no image file of its own, so it shows a picture 512 wide.
        Assert.Equal(512, Picture(1).width);
        Assert.Null(GameObject.Find("PageUpBtn"));
        Texture first = Picture(0);
        // With seven videos, paging down shows the last five, v3 to v7, rather than only v6 and
        // v7.
        Run("click PageDownBtn", "wait 0.2");
        // Unity's overloaded == returns true for a destroyed object, so this checks that the old
        // page's picture was destroyed.
        Assert.True(first == null);
        Assert.Equal("v3.mp4", Name(0));
        Assert.Equal("v7.mp4", Name(4));
        Assert.Null(GameObject.Find("PageDownBtn"));
        // A PNG placed in the cache folder becomes v2's picture once the page is loaded again.
        File.WriteAllBytes(Path.Combine(storage, "HGCinema/.cache/v2.cache"), new Texture2D(10, 10).EncodeToPNG());
        Run("click PageUpBtn", "wait 0.2");
        Assert.Equal("v1.mp4", Name(0));
        Assert.Equal(10, Picture(1).width);
        Assert.Null(GameObject.Find("PageUpBtn"));
    }

    [Fact]
    public void EmptySlotsAreNotClickable()
    {
        Video("a.mp4", 1000);
        Enter("Cinema");
        Run("wait 4.5");
        Assert.True(Find<Button>("Slot0/Open").interactable);
        // Empty slots get a button that cannot be used and a disabled collider.
        Assert.False(Find<Button>("Slot1/Open").interactable);
        Assert.False(Find<Collider>("Slot4/Open").enabled);
        Assert.Null(GameObject.Find("PageDownBtn"));
    }

    [Fact]
    public void PlayingAPhoneVideoWithEveryControl()
    {
        // 5,400,000 ms is 90 minutes, which shows as 1:30:00.
        Video("Film.mp4", 5400000);
        Enter("Cinema");
        // Up followed by down leaves the volume at 7, its starting value.
        Run("click VolUpBtn", "click VolDownBtn");
        Assert.Equal(7, Find<Slider>("VolumeSlider").value);
        Run("wait 4.5", "click Slot0/Open", "wait 1.1");
        Assert.Equal(MediaPlayerCtrl.MEDIAPLAYER_STATE.PLAYING, Media.GetCurrentState());
        Assert.Equal("0:00:00 / 1:30:00", Time);
        Run("click Forward30Btn", "click PauseBtn", "wait 0.5");
        Assert.Equal("0:00:30 / 1:30:00", Time);
        Assert.NotNull(GameObject.Find("PlayBtn"));
        // Going back 30 seconds from 0:00:30 reaches 0, and 1.1 seconds of playing then shows
        // 0:00:01.
        Run("click Back30Btn", "click PlayBtn", "wait 1.1");
        Assert.Equal("0:00:01 / 1:30:00", Time);
        Run("slide ProgressSlider 0.5", "wait 0.1");
        // Half of 1:30:00 is 0:45:00.
        Assert.Equal("0:45:00 / 1:30:00", Time);
        Run("click VolUpBtn", "click VolDownBtn", "click VolDownBtn");
        Assert.Equal(6, Find<Slider>("VolumeSlider").value);
        // A slide to 12 is ignored, and the volume stays at 6.
        Run("slide VolumeSlider 12");
        Assert.Equal(6, Find<Slider>("VolumeSlider").value);
        Run("click To3DBtn");
        Assert.True(Media.Is3D);
        Assert.Equal("3D", Find<Text>("ModeLabel").text);
        Run("click To2DBtn");
        Assert.False(Media.Is3D);
        Run("click StopBtn");
        Assert.Equal(MediaPlayerCtrl.MEDIAPLAYER_STATE.STOPPED, Media.GetCurrentState());
        Assert.True(Media.IsDark);
        // After a stop, Play starts again from 0:00:00 and removes the dark screen.
        Run("click PlayBtn", "wait 0.6");
        Assert.Equal(MediaPlayerCtrl.MEDIAPLAYER_STATE.PLAYING, Media.GetCurrentState());
        Assert.False(Media.IsDark);
        Assert.Equal("0:00:00 / 1:30:00", Time);
    }

    [Fact]
    public void ThreeDByNameSeekLimitsEndAndMissingFile()
    {
        // A name containing "3D" starts the video in 3D right away. It is 2000 ms long.
        Video("Short 3D.mp4", 2000);
        Enter("Cinema");
        Run("wait 4.5", "click Slot0/Open", "wait 1.1");
        Assert.True(Media.Is3D);
        Assert.NotNull(GameObject.Find("To2DBtn"));
        Run("click Back30Btn");
        // A backward skip at the start stops at 0 (checked as 0 to 100 ms).
        Assert.InRange(Media.GetSeekPosition(), 0, 100);
        Run("wait 0.5", "click Forward30Btn");
        // A forward skip past the 2-second end leaves the position between 500 and 700 ms, close
        // to where playback was.
        Assert.InRange(Media.GetSeekPosition(), 500, 700);
        Run("wait 2");
        Assert.Equal(MediaPlayerCtrl.MEDIAPLAYER_STATE.STOPPED, Media.GetCurrentState());
        Assert.True(Media.IsDark);
        // PlayTestBtn plays a file that does not exist, which gives the ERROR state and the
        // loading indicator.
        Run("click PlayTestBtn", "wait 1.1");
        Assert.Equal(MediaPlayerCtrl.MEDIAPLAYER_STATE.ERROR, Media.GetCurrentState());
        Assert.NotNull(GameObject.Find("MovieLoading"));
    }
}
