/*
 * Drives the account screens through Run's typed, clicked and waited steps, then checks tip texts,
 * the loaded level name, scene objects and saved PlayerPrefs. SMS codes are read back from the
 * console output that Run returns, which is where the server prints them. Within a test the steps
 * build on each other, so a registered number, a changed password or a rewritten version file
 * stays in place for the steps after it.
 */
using System.IO;
using System.Text.RegularExpressions;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class AccountTests : PlayerTest
{
    /// <summary>
    /// The server prints each code as a random number from 100000 to 999999, so there are always
    /// six digits to match in the output that Run returned.
    /// </summary>
    static string Code(string printed) => Regex.Match(printed, @"验证码 (\d{6})").Groups[1].Value;

    Text Tip(string panel) => Find<Text>(panel + "/Tip");

    [Fact]
    public void LogInChecksThePhoneThenWelcomesAndMovesOn()
    {
        // This number has ten digits, one too few, and each tip is read straight after the click,
        // with no wait.
        Run("type UserName 1380013800", "type Password 123456", "click LogInBtn");
        Assert.Equal("请输入正确的手机号码", Tip("LogInPanel").text);
        Run("type Password 12345", "type UserName 13800138000", "click LogInBtn");
        Assert.Equal("密码长度大于6位小于16位", Tip("LogInPanel").text);
        // Seven digits pass the length rule, so after the wait the tip shows the server's log-in
        // refusal.
        Run("type Password 1234567", "click LogInBtn", "wait 1");
        Assert.Equal("用户名或密码错误", Tip("LogInPanel").text);
        Text tip = Find<LogIn_LogIn>("LogInPanel").logText;
        Run("type Password 123456", "click LogInBtn", "wait 1");
        Assert.Equal("欢迎您，小明", tip.text);
        Assert.Equal("LoadScene", Application.loadedLevelName);
    }

    [Fact]
    public void NewerVersionOpensTheTipThatUpdatesOrCancels()
    {
        string printed = Run("wait 1", "click GoUpdateBtn");
        Assert.Contains("OpenURL http://localhost:8080/download/VRCinema-1.1.apk\n", printed);
        Run("click CancelBtn", "wait 0.1");
        Assert.Null(GameObject.Find("UpdateChecker"));

        // The server reads version.json again on every getversion call, so this rewrite takes
        // effect at the start-up that follows.
        File.WriteAllText(Path.Combine(serverData, "version.json"), "{\"VersionNumber\": 1, \"VersionURL\": \"x\"}");
        Start();
        Run("wait 1");
        Assert.Null(GameObject.Find("UpdateTip"));
    }

    [Fact]
    public void RememberedAccountLogsInAtStartAndGoesStraightOn()
    {
        Run("type UserName 13800138000", "type Password 123456", "click LogInBtn", "wait 1");
        // The saved password is the MD5 hash of what was typed, not the typed text itself.
        Assert.Equal(MD5Helper.GetMD5String("123456"), PlayerPrefs.GetString("Password"));
        Start();
        Run("wait 1");
        Assert.Equal("13800138000", Find<InputField>("LogInPanel/UserName").text);
        Assert.Equal("小明", GlobalData._UserInfo.NickName);
        Run("click LogInBtn");
        Assert.Equal("LoadScene", Application.loadedLevelName);

        // A saved value that is not the right hash must leave no remembered account after the next
        // start.
        PlayerPrefs.SetString("Password", "654321");
        Start();
        Run("wait 1");
        Assert.False(PlayerPrefs.HasKey("UserName") || PlayerPrefs.HasKey("Password"));
    }

    [Fact]
    public void RegisterWithTheSmsCodeThenGoBack()
    {
        string printed = Run("click ToRegisterBtn", "type UserName 13900139000", "type Password 123456", "type NickName 小红", "click GetCodeBtn", "wait 1");
        Assert.Equal("验证码已发送,请查收", Tip("RegisterPanel").text);
        Assert.InRange(int.Parse(Find<Text>("WaitBox/WaitText").text), 88, 90);
        // The code comes from the output printed when GetCodeBtn was clicked, because the server
        // only writes it to its console.
        Run("type CheckCode " + Code(printed), "click RegisterBtn", "wait 1");
        Assert.Equal("注册成功，自动返回登录", Tip("RegisterPanel").text);
        Run("wait 2");
        Assert.NotNull(GameObject.Find("LogInPanel"));
        Run("click ToRegisterBtn", "wait 0.1");
        Assert.Null(GameObject.Find("WaitBox"));
        Run("click GetCodeBtn", "wait 1");
        Assert.Equal("该手机号已注册", Tip("RegisterPanel").text);
        Run("click BackBtn", "type UserName 13900139000", "type Password 123456", "click LogInBtn", "wait 1");
        Assert.Equal("LoadScene", Application.loadedLevelName);
    }

    [Fact]
    public void RegisterChecksFieldsAndTheCode()
    {
        Run("click ToRegisterBtn", "type UserName 13900139000", "click RegisterBtn");
        Assert.Equal("请先获取验证码", Tip("RegisterPanel").text);
        Run("type UserName 1390013900", "click GetCodeBtn");
        Assert.Equal("请输入正确的手机号码", Tip("RegisterPanel").text);
        Run("type UserName 13900139000", "click GetCodeBtn", "wait 1", "type Password 12345", "click RegisterBtn");
        Assert.Equal("密码长度大于6位小于16位", Tip("RegisterPanel").text);
        // Seventeen characters is over the upper limit, just as five was under the lower one.
        Run("type Password 12345678901234567", "click RegisterBtn");
        Assert.Equal("密码长度大于6位小于16位", Tip("RegisterPanel").text);
        Run("type Password 123456", "type CheckCode 12345", "click RegisterBtn");
        Assert.Equal("请输入6位验证码", Tip("RegisterPanel").text);
        // Six zeros have the right length, but the server only issues codes of 100000 or more, so
        // it answers with its wrong-code text.
        Run("type CheckCode 000000", "click RegisterBtn", "wait 1");
        Assert.Equal("验证码错误", Tip("RegisterPanel").text);
    }

    [Fact]
    public void ForgottenPasswordIsChangedWithTheSmsCode()
    {
        string printed = Run("click ToForgetBtn", "type UserName 13800138000", "click GetCodeBtn", "wait 1");
        Run("type Password 密码密码密码", "type CheckCode 12345", "click ChangeBtn");
        Assert.Equal("请输入6位验证码", Tip("ForgetPanel").text);
        Run("type CheckCode " + Code(printed), "click ChangeBtn", "wait 1");
        Assert.Equal("修改密码成功，自动返回", Tip("ForgetPanel").text);
        // The old password 123456 is now refused.
        Run("wait 2", "type UserName 13800138000", "type Password 123456", "click LogInBtn", "wait 1");
        Assert.Equal("用户名或密码错误", Tip("LogInPanel").text);
        Run("type Password 密码abcd", "click LogInBtn", "wait 1");
        Assert.Equal("LogIn", Application.loadedLevelName);
        // For an unknown number, the server's getforgotcheck refuses to send a code.
        Run("click ToForgetBtn", "type UserName 13700137000", "click GetCodeBtn", "wait 1");
        Assert.Equal("该手机号未注册", Tip("ForgetPanel").text);
        Run("click BackBtn", "type Password 密码密码密码", "click LogInBtn", "wait 1");
        Assert.Equal("LoadScene", Application.loadedLevelName);
    }
}
