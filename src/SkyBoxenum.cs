/// <summary>
/// How a roaming scene's panorama is drawn.
/// </summary>
public enum SkyBoxenum
{
    sphere,
}
