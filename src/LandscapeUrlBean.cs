/// <summary>
/// Holds two strings, contents and nav, with no logic.
/// </summary>
public class LandscapeUrlBean
{
	public string contents;
	public string nav;
}
