/*
 * Sends a form to a URL in a coroutine and parses the response as a UserInfo. On success the user
 * is stored in GlobalData._UserInfo. If parsing throws or yields null, the saved UserName and
 * Password preferences are deleted. Network errors are only logged, and the object survives scene
 * loads.
 */
using System;
using UnityEngine;
using System.Collections;
using LitJson;

public class WWWGameObject : MonoBehaviour
{
    // Use this for initialization
    void Start()
    {
        DontDestroyOnLoad(this.gameObject);
    }

    public void GoWWW(string url, WWWForm form)
    {
        StartCoroutine(DoGetWWW(url, form));
    }

    IEnumerator DoGetWWW(string url, WWWForm form)
    {
        WWW www = new WWW(url, form);

        yield return www;

        if (www.error == null)
        {
            UserInfo ui = null;
            try
            {
                ui = JsonHelper.GetObject<UserInfo>(www.text);
                if (ui != null)
                {
                    GlobalData._UserInfo = ui;
                }
                else
                {
                    PlayerPrefs.DeleteKey("UserName");
                    PlayerPrefs.DeleteKey("Password");
                }
            }
            catch (Exception)
            {
                PlayerPrefs.DeleteKey("UserName");
                PlayerPrefs.DeleteKey("Password");
            }

        }
        else
        {
            Debug.Log("网络连接错误");
        }
        www.Dispose();
    }
}
