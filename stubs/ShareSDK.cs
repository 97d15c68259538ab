// Stand-in for the ShareSDK plug-in (a share service, not rebuilt here): it keeps what it is
// given, prints the content that would be shared and answers Success with it. MiniJSON hands on
// to LitJson.
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using LitJson;
using UnityEngine;

namespace cn.sharesdk.unity3d
{
    public enum PlatformType { SinaWeibo, WeChat, WeChatMoments, Any }

    public enum ResponseState { Begin, Success, Fail, Cancel }

    public enum MenuArrowDirection { Up, Down, Left, Right, Any }

    public delegate void ShareResultEvent(ResponseState state, PlatformType type, Hashtable shareInfo, Hashtable error, bool end);

    public static class ShareSDK
    {
        internal static string appKey, callbackObjectName;
        internal static readonly Dictionary<PlatformType, Hashtable> configs = new Dictionary<PlatformType, Hashtable>();

        public static void open(string key) => appKey = key;
        public static void setCallbackObjectName(string name) => callbackObjectName = name;
        public static void setPlatformConfig(PlatformType type, Hashtable config) => configs[type] = config;

        public static void showShareMenu(PlatformType[] types, Hashtable content, int x, int y, MenuArrowDirection direction, ShareResultEvent resultHandler)
        {
            Debug.Log("Share: " + string.Join(", ", content.Keys.Cast<object>().Select(k => k + "=" + content[k])));
            resultHandler(ResponseState.Success, types?.FirstOrDefault() ?? PlatformType.Any, content, null, true);
        }
    }

    public class MiniJSON
    {
        public static string jsonEncode(object json)
        {
            return JsonMapper.ToJson(json);
        }
    }
}
