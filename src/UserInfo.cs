/*
 * User account record with settable properties. WWWGameObject deserializes a server response into
 * it with LitJson and stores the result in GlobalData._UserInfo.
 */
using System;

public class UserInfo
{
    public  int UID { get; set; }

    public  string UserName { get; set; }

    public  string Password { get; set; }

    public  string NickName { get; set; }

    public  string Description { get; set; }

    public  bool Gender { get; set; }

    public  string Email { get; set; }

    public  string HeadPic { get; set; }

    public  DateTime RegTime { get; set; }

    public  DateTime LastLoginTime { get; set; }

    public  bool Status { get; set; }

    public  int CheckCode { get; set; }

    public  DateTime CheckTime { get; set; }

    public  int LogInTimes { get; set; }

    public  string PhoneNumber { get; set; }
}
