/// <summary>
/// Holds a base address in _URLPre and relative paths for version check, login, registration, check
/// codes, password change and a video list, all as mutable static strings.
/// </summary>
public class CusURL
{
    public static string _URLPre = "https://203.0.113.10/";
    public static string _GetVersion = "client/Version/getversion";
    public static string _LogIn = "client/UserInfo/login";
    public static string _Register = "client/UserInfo/Register";
    public static string _GetCheckCode = "client/UserInfo/getcheck";
    public static string _ForgotGetCode = "client/UserInfo/getforgotcheck";
    public static string _ChangePassword = "client/UserInfo/ChangePassword";
    public static string _VideoList = "ResourceFiles/list/list1.txt";
}
