/// <summary>
/// The flat player's subtitle choice.
/// </summary>
public enum VideoSubtitleType
{
}
