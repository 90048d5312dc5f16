/// <summary>
/// Four area shape values, numbered 0 to 3 in declaration order.
/// </summary>
public enum AOEAreaType
{
    round,
    triangle,
    sector,
    rectangle
}
