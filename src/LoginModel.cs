/// <summary>
/// Login credentials; WWWFormHelper can turn these properties into form fields.
/// </summary>
public class LoginModel
{
    public string UserName { get; set; }

    public string Password { get; set; }
}
