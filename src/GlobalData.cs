/// <summary>
/// Static state: a gender flag, default true, and the UserInfo set after login.
/// </summary>
public class GlobalData
{
    public static bool _IsMale = true;
    public static UserInfo _UserInfo;
}
