/// <summary>
/// The flat player's screen sizes, numbered from 1 as its size menu's buttons are.
/// </summary>
public enum VideoScreenSize
{
}
