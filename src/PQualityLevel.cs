/// <summary>
/// The program's quality levels, lowest first: settings compare them as numbers, and a render
/// level is the engine's QualityLevel of the same number, up to High.
/// </summary>
public enum PQualityLevel
{
    Slow_Off,
    Low_Default,
    Mid,
    High
}
