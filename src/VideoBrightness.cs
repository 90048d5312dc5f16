/// <summary>
/// The flat player's three brightness levels; VideoDataUtils turns them into the device's 0–255
/// brightness and back.
/// </summary>
public enum VideoBrightness
{
    Low = 1,
    Middle = 2,
    High = 3,
}
