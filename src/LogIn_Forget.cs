/*
 * Runs the password reset screen. GetCheckCode checks that the phone field has 11 characters,
 * builds a UserInfo and posts it to request a code. It keeps the UID from the reply and shows a
 * 90-second countdown. ChangePassword checks the inputs again, adds the six-digit code and posts
 * the same record to the change-password endpoint. A reply that parses shows success and clicks
 * the back button two seconds later. Tips hide after three seconds unless a newer tip has replaced
 * them.
 */
using System;
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class LogIn_Forget : MonoBehaviour
{
	public InputField userNameInput;
	public InputField passwordInput;
	public InputField checkInput;

	public GameObject loadingObject;
	//登录错误提示文本
	public Text logText;
    //换验证码时间文本
    public Text waitText;

	public Button backBtn;

	/// <summary>
	/// Holds the time the code was sent, and the countdown in FixedUpdate measures from it.
	/// </summary>
	DateTime checkTime;
	/// <summary>
	/// Set by GetCheckCode and reused by ChangePassword, which refuses to run while it is null. The
	/// UID stored on it from the code reply goes out with the later form.
	/// </summary>
	UserInfo regInfo;
	/// <summary>
	/// Counter that lets WaitHideTip hide only the newest tip.
	/// </summary>
	int tipShown;

	void Start()
	{

	}

	void FixedUpdate()
	{
		if (waitText.gameObject.activeInHierarchy)
		{
			TimeSpan sp = DateTime.Now - checkTime;
			// Gives the seconds left of the 90-second wait; e.g. 30.4 s elapsed leaves 59.6, which
			// shows as "60".
			double shengyu = 90 - sp.TotalSeconds;
			waitText.text = shengyu.ToString("00");
			if (shengyu <= 0)
			{
				// Hiding the parent also ends this check, since waitText is then no longer active
				// in the hierarchy.
				waitText.transform.parent.gameObject.SetActive(false);
			}
		}
	}

	/// <summary>
	/// 获得验证码
	/// </summary>
	public void GetCheckCode()
	{
		// Only the length is checked, so any 11 characters pass.
		if (userNameInput.text.Length != 11)
		{
			ShowError("请输入正确的手机号码");
			return;
		}
		regInfo = new UserInfo();
		regInfo.UserName = userNameInput.text;
		regInfo.PhoneNumber = userNameInput.text;
		// Only the MD5 string of the password is put into the form.
		regInfo.Password = MD5Helper.GetMD5String(passwordInput.text);

		regInfo.RegTime = DateTime.Now;
		regInfo.LastLoginTime = regInfo.RegTime;
		StartCoroutine(DoGetCheckCode(WWWFormHelper.GetForm(regInfo)));
	}
    /// <summary>
    /// 忘记密码
    /// </summary>
    public void ChangePassword()
    {
        if (regInfo == null)
        {
            ShowError("请先获取验证码");
            return;
        }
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
        if (checkInput.text.Length != 6)
        {
            ShowError("请输入6位验证码");
            return;
        }
        // The fields are read again because the user may have edited them after requesting the
        // code.
        regInfo.UserName = userNameInput.text;
        regInfo.PhoneNumber = userNameInput.text;
        regInfo.Password = MD5Helper.GetMD5String(passwordInput.text);
        regInfo.RegTime = DateTime.Now;
        regInfo.LastLoginTime = regInfo.RegTime;
        if (!string.IsNullOrEmpty(checkInput.text))
        {
            // The length is already known to be 6, but int.Parse still throws on non-digit
            // characters.
            regInfo.CheckCode = int.Parse(checkInput.text);
        }
        StartCoroutine(DoChangePassword(WWWFormHelper.GetForm(regInfo)));
    }
	
    private IEnumerator DoGetCheckCode(WWWForm form)
    {
        loadingObject.SetActive(true);

        WWW www = new WWW(CusURL._URLPre + CusURL._ForgotGetCode, form);
        yield return www;
        if (www.error == null)
        {
            Debug.Log(www.text);
            if (www.text.Contains("success"))
            {
                int tempUID = 0;
                // Drops the first and last character of the reply and reads the text before the
                // first '|' as the UID; e.g. "[42|success]" becomes "42|success", giving UID 42.
                string temp = www.text.Substring(1, www.text.Length - 2);
                int.TryParse(temp.Split('|')[0], out tempUID);
             
                // A zero UID, which includes a prefix that does not parse, counts as failure.
                if (tempUID != 0)
                {
                    regInfo.UID = tempUID;
                    //添加等待时间显示
                    checkTime = DateTime.Now;
                    waitText.transform.parent.gameObject.SetActive(true);
                    ShowRight("验证码已发送,请查收");
                }
                else
                {
                    ShowError("获取验证码失败");
                }
            }
            else
            {
                ShowError(www.text);
            }
        }
        else
        {
            Debug.Log(www.error);
            ShowError(www.error);
        }
        loadingObject.SetActive(false);
    }
    /// <summary>
    /// 修改密码
    /// </summary>
    /// <param name="form"></param>
    /// <returns></returns>
    private IEnumerator DoChangePassword(WWWForm form)
    {
        loadingObject.SetActive(true);
        WWW www = new WWW(CusURL._URLPre + CusURL._ChangePassword, form);
        yield return www;
        if (www.error == null)//通讯没有问题
        {
            UserInfo ui = null;
            try
            {
                // If parsing throws, the raw reply is shown as the error; a null result shows
                // nothing.
                ui = JsonHelper.GetObject<UserInfo>(www.text);
                if (ui != null)
                {
                    regInfo = ui;

                    ShowRight("修改密码成功，自动返回");
                    StartCoroutine(WaitToBack());
                }
            }
            catch (Exception e)
            {
                ShowError(www.text);
            }

        }
        else
        {
            ShowError("网络连接错误");
        }
        loadingObject.SetActive(false);
    }

    private IEnumerator WaitToBack()
    {
        yield return new WaitForSeconds(2);
        // Moving checkTime a day back makes the remaining time negative, so a visible countdown
        // hides on the next FixedUpdate.
        checkTime = DateTime.Now.AddDays(-1);
		// Simulates a left click on the back button, so that button's own handlers carry out the
		// return.
		var eve = new UnityEngine.EventSystems.PointerEventData(UnityEngine.EventSystems.EventSystem.current);
		eve.button = UnityEngine.EventSystems.PointerEventData.InputButton.Left;
		backBtn.OnPointerClick(eve);
    }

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
        // Each tip takes a new number, and after three seconds only the tip whose number is still
        // current hides the text; e.g. tips at 0 s and 2 s keep the second one visible until 5 s.
        int shown = ++tipShown;
        yield return new WaitForSeconds(3);
        //只有最新的提示到时才隐藏
        if (shown == tipShown)
            logText.gameObject.SetActive(false);
    }
}
