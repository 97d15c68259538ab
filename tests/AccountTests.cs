using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class AccountTests : PlayerTest
{
    [Fact]
    public void LogInChecksThePhoneThenWelcomesAndMovesOn()
    {
        Run("type UserName 1380013800", "type Password 123456", "click LogInBtn");
        Assert.Equal("请输入正确的手机号码", Find<Text>("LogInPanel/Tip").text);
        Text tip = Find<LogIn_LogIn>("LogInPanel").logText;
        Run("type UserName 13800138000", "click LogInBtn", "wait 1");
        Assert.Equal("欢迎您，小明", tip.text);
        Assert.Equal("LoadScene", Application.loadedLevelName);
    }
}
