/*
 * Sets up ShareSDK sharing to WeChat, WeChat Moments and Sina Weibo, and opens a share menu with a
 * fixed title, text and link. Start makes sure a PNG copy of the icon resource exists in
 * persistentDataPath, and ShareMessage attaches that file as the shared image. Share results come
 * back to ShareResultHandler and are appended to the log string along with other text.
 */
using UnityEngine;
using System.Collections;
using cn.sharesdk.unity3d;


/*分享模块*/

public class ShareControl : MonoBehaviour {
    /// <summary>
    /// log
    /// </summary>
    string log = "000";

    void Start()
    {
        string imagePath = Application.persistentDataPath + "/VRCinema.png";
        if (!System.IO.File.Exists(imagePath))
        {
            // This runs only when the file is missing, so later runs reuse it; EncodeToPNG needs
            // the icon texture to be readable.
            Texture2D texture = Resources.Load("icon") as Texture2D;
            System.IO.File.WriteAllBytes(imagePath, texture.EncodeToPNG());
        }
        ShareSDK.setCallbackObjectName("Main Camera");
        
        //正式ShareSDK
        ShareSDK.open("YOUR_SHARESDK_APP_KEY");

        Hashtable wechatTestConfig = new Hashtable();
        wechatTestConfig.Add("app_id", "YOUR_WECHAT_APP_ID");
        wechatTestConfig.Add("app_secret", "YOUR_WECHAT_APP_SECRET");

        // The same WeChat config is registered for both chat and Moments.
        ShareSDK.setPlatformConfig(PlatformType.WeChat, wechatTestConfig);   
        ShareSDK.setPlatformConfig(PlatformType.WeChatMoments, wechatTestConfig);   

        //微博app key
        Hashtable sinaWeiboConfig = new Hashtable();
        sinaWeiboConfig.Add("app_key", "YOUR_WEIBO_APP_KEY");
        sinaWeiboConfig.Add("app_secret", "YOUR_WEIBO_APP_SECRET");
        sinaWeiboConfig.Add("redirect_uri", "http://www.cinema-share.example");
        ShareSDK.setPlatformConfig(PlatformType.SinaWeibo, sinaWeiboConfig);
    }

    public void ShareMessage()
    {
        Hashtable table = new Hashtable();

        table["content"] = "大眼影院";
        string imagePath = Application.persistentDataPath + "/VRCinema.png";
        // If the file is missing, the image key is left out of the table.
        if (System.IO.File.Exists(imagePath))
        {
            table["image"] = imagePath;
            log += imagePath + "\n";
        }

        table["title"] = "大眼影院";
        table["text"] = "“大眼影院”是一款基于虚拟现实技术开发的3D影院，可以手机上实现IMAX效果，支持2D&3D影片、视频";
        table["description"] = "大眼虚拟现实影院";
        table["url"] = "http://vr.cinema-share.example";
        /* 微信 */
        table["type"] = System.Convert.ToString(2);
        table["siteUrl"] = "http://vr.cinema-share.example";
        table["site"] = "VRCinema";
        // The outcome of the share is delivered to ShareResultHandler.
        ShareSDK.showShareMenu(null, table, 100, 100, MenuArrowDirection.Up, ShareResultHandler);
    }

    void ShareResultHandler(ResponseState state, PlatformType type, Hashtable shareInfo, Hashtable error, bool end)
    {
        log += state.ToString() + "\n";
        // Only Success and Fail add detail to the log; any other state adds just its name.
        if (state == ResponseState.Success)
        {
		    log+=MiniJSON.jsonEncode(shareInfo)+"\n";
            print("share result :");
            print(MiniJSON.jsonEncode(shareInfo));
        }
        else if (state == ResponseState.Fail)
        {
            log += error["error_msg"]+"\n";
		    print("fail! error code = " + error["error_code"] +
                "; error msg = " + error["error_msg"]);
        }
    }

    public void TestGetMessage(string text)
    {
        log += text+"\n";
    }

    void Update()
    {

    }

    void OnGUI()
    {
    }
}
