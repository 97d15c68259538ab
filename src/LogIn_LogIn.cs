/*
 * Runs the login screen. When credentials are remembered in PlayerPrefs, Start sends a background
 * login with them through a WWWGameObject. LogIn with unchanged fields sends the same request and
 * switches scene at once, without waiting for the reply. Otherwise LogIn checks the phone and
 * password lengths and posts the password's MD5. A reply that parses to a UserInfo is stored in
 * GlobalData, switches the scene and saves the credentials; a parse failure clears them.
 */
using System;
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class LogIn_LogIn : MonoBehaviour
{
	public InputField userNameInput;
	public InputField passwordInput;

	//登录错误提示文本
	public Text logText;

	public GameObject loadingObject;
	void Start()
	{
		if (PlayerPrefs.HasKey("UserName"))
		{
			userNameInput.text = PlayerPrefs.GetString("UserName");
			passwordInput.text = PlayerPrefs.GetString("Password");
			GameObject wwwObject = new GameObject("WWWLog", typeof(WWWGameObject));
			LoginModel lm = new LoginModel();
			lm.UserName = userNameInput.text;
			lm.Password = passwordInput.text;//记住的密码已是MD5

			wwwObject.GetComponent<WWWGameObject>().GoWWW(CusURL._URLPre + CusURL._LogIn, WWWFormHelper.GetForm(lm));
		}
	}

	public void LogIn()
	{
		// The saved Password is already an MD5 string, so a match means the user left the
		// remembered values alone, and the value is sent unhashed a second time.
		if (PlayerPrefs.HasKey("UserName") && userNameInput.text == PlayerPrefs.GetString("UserName") && passwordInput.text == PlayerPrefs.GetString("Password"))
		{
			GameObject wwwObject = new GameObject("WWWLog", typeof(WWWGameObject));
			LoginModel lm = new LoginModel();
			lm.UserName = userNameInput.text;
			lm.Password = passwordInput.text;//记住的密码已是MD5

			wwwObject.GetComponent<WWWGameObject>().GoWWW(CusURL._URLPre + CusURL._LogIn, WWWFormHelper.GetForm(lm));
			// The scene change does not wait for the background request's reply.
			GetComponent<ButtonLoadScene>().OnClick();
			return;
		}
		else
		{
            // Stops this component's pending coroutines, such as a tip hide or an earlier login,
            // before a new attempt.
            StopAllCoroutines();
			if (userNameInput.text.Length != 11)
			{
				ShowError("请输入正确的手机号码");
				return;
			}
			if ((passwordInput.text.Length < 6) || passwordInput.text.Length > 16)
			{
				ShowError("密码长度大于6位小于16位");
				return;
			}

		}
		LoginModel logModel = new LoginModel();
		logModel.UserName = userNameInput.text;
		logModel.Password = MD5Helper.GetMD5String(passwordInput.text);
        StartCoroutine(DoLogIn(WWWFormHelper.GetForm(logModel)));
	}

    /// <summary>
    /// 获得当前月日
    /// </summary>
    /// <returns></returns>
    private string GetDateMonthDay()
    {
        DateTime dt = DateTime.Now;
        // E.g. 5 March gives "0305".
        return dt.Month.ToString("00") + dt.Day.ToString("00");
    }

	#region 协程
    private IEnumerator DoLogIn(WWWForm form)
	{
		loadingObject.SetActive(true);

        WWW www = new WWW(CusURL._URLPre + CusURL._LogIn,form);
        yield return www;
        if (www.error == null)
        {
            Debug.Log(www.text);
            UserInfo ui = null;
            try
            {
                ui = JsonHelper.GetObject<UserInfo>(www.text);
                if (ui != null)
                {
                    GlobalData._UserInfo = ui;
                    //保存用户信息
                    ShowRight("欢迎您，" + ui.NickName);
                    // The scene switch comes before PlayerPrefs are saved, and the rest of this
                    // block still runs.
                    GetComponent<ButtonLoadScene>().OnClick();

                    PlayerPrefs.SetString("UserName", ui.UserName);
                    // Stores the hash, which is why the remembered branch compares against the
                    // stored value and sends it unchanged.
                    PlayerPrefs.SetString("Password", MD5Helper.GetMD5String(passwordInput.text));
                }
                else
                {
                    // A null result or an exception forgets the saved credentials, so Start will
                    // not log in with them again.
                    PlayerPrefs.DeleteKey("UserName");
                    PlayerPrefs.DeleteKey("Password");
                }
            }
            catch (Exception e)
            {
                ShowError(www.text);
                PlayerPrefs.DeleteKey("UserName");
                PlayerPrefs.DeleteKey("Password");
            }
            
        }
        else
        {
            ShowError("网络连接错误");
        }
        // Releases the request once its text has been used.
        www.Dispose();
		loadingObject.SetActive(false);
	}
	#endregion

	//显示提示文本
	public void ShowError(string error)
	{
		logText.gameObject.SetActive(true);
		logText.text = error;
		logText.transform.GetComponentInChildren<SetTipImage>().SetRight(false);
		StartCoroutine(WaitHideTip());
	}
	public void ShowRight(string message)
	{
		logText.gameObject.SetActive(true);
		logText.text = message;
		logText.transform.GetComponentInChildren<SetTipImage>().SetRight(true);
		StartCoroutine(WaitHideTip());
	}
	private IEnumerator WaitHideTip()
	{
		// Unlike the other screens, this hides after three seconds even if a newer tip is showing.
		yield return new WaitForSeconds(3);
		logText.gameObject.SetActive(false);
	}
}
