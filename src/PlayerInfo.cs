/// <summary>
/// The player's record in the client data. The launcher keeps nothing in it.
/// </summary>
public class PlayerInfo
{
}
