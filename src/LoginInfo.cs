/// <summary>
/// The sign-in record in the client data. The launcher keeps nothing in it: sign-in is the
/// device's (UserService).
/// </summary>
public class LoginInfo
{
}
