using System.IO;
using System.Linq;
using System.Text;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class WebListTests : PlayerTest
{
    static string Name(int slot) => Find<Text>("WebList/Slot" + slot + "/Name").text;
    static Vector2 Shown(int slot) => Find<RawImage>("WebList/Slot" + slot + "/Picture").rectTransform.sizeDelta;

    [Fact]
    public void OnlineListShowsFittedPicturesAndPlaysTheAddress()
    {
        Enter("Cinema");
        Run("wait 1");
        Assert.Equal("Mountain", Name(0));
        // Two pictures of different shape are fitted into slots of different sizes: 140 by 280 and
        // 210 by 140.
        Assert.Equal(new Vector2(140, 280).ToString(), Shown(0).ToString());
        Assert.Equal(new Vector2(210, 140).ToString(), Shown(1).ToString());
        Run("click WebList/Slot1/Open", "wait 1.3");
        Assert.Equal(MediaPlayerCtrl.MEDIAPLAYER_STATE.PLAYING, Find<MediaPlayerCtrl>("mubu").GetCurrentState());
        Assert.Equal("0:00:00 / 1:30:00", Find<Text>("TimeLabel").text);
    }

    [Fact]
    public void ShortLinesAreSkippedPagesMoveAndAFailedPictureIsReported()
    {
        string missing = CusURL._URLPre + "none.png";
        // Every entry uses a picture address that does not exist, so each picture load fails.
        var lines = Enumerable.Range(1, 7).Select(i => "v" + i + "$$$" + CusURL._URLPre + "v" + i + ".mp4$$$" + missing).ToList();
        lines.Insert(1, "short$$$only");
        // Neither inserted line is listed, which is why v2 lands in slot 1.
        lines.Insert(3, "gap$$$$$$" + missing);
        File.WriteAllText(Path.Combine(serverData, "list.txt"), string.Join("\n", lines));
        // Start resets statics before each test, so this list name applies only to the current
        // test.
        CusURL._VideoList = "list.txt";
        Enter("Cinema");
        string printed = Run("wait 1");
        Assert.Equal("v2", Name(1));
        Assert.Contains("URL Error:</color>" + missing, printed);
        Run("click WebList/PageDownBtn");
        Assert.Equal(new[] { "v3", "v4", "v5", "v6", "v7" }, new[] { 0, 1, 2, 3, 4 }.Select(Name));
        Assert.Null(GameObject.Find("WebList/PageDownBtn"));
        Run("click WebList/PageUpBtn");
        Assert.Equal("v1", Name(0));
    }

    [Fact]
    public void WebHelpersAnswerFromTheServerAndCacheTextures()
    {
        File.WriteAllBytes(Path.Combine(serverData, "bell.wav"), new byte[44]);
        DataSource source = DataSource.GetInstance();
        string url = CusURL._URLPre, encoded = null, reply = null;
        Texture first = null, again = null;
        AudioClip clip = null;
        // All four requests start together, and the single 0.5 second wait lets them all complete.
        source.StartCoroutine(WWWObject.LoadTextWithEncode(url + "version.json", Encoding.UTF8, s => encoded = s));
        // The password is sent as its MD5 hash, not as plain text.
        var form = WWWFormHelper.GetForm(new LoginModel { UserName = "13800138000", Password = MD5Helper.GetMD5String("123456") });
        source.StartCoroutine(WWWObject.CommitForm(url + CusURL._LogIn, form, s => reply = s));
        source.StartCoroutine(WWWObject.LoadAudioClip(url + "bell.wav", c => clip = c));
        source.GetTexture(url + "videos/Ocean.png", t => first = t);
        Run("wait 0.5");
        // Requested again after the first texture has loaded, the same instance must come back.
        source.GetTexture(url + "videos/Ocean.png", t => again = t);
        // The text must survive UTF-8 decoding with its Chinese characters intact.
        Assert.Contains("影院画面更清晰", encoded);
        Assert.Equal("小明", JsonHelper.GetObject<UserInfo>(reply).NickName);
        Assert.Equal("bell", clip.name);
        Assert.Equal(420, first.width);
        Assert.Same(first, again);
    }
}
