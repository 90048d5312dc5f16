/// <summary>
/// Three kinds with explicit values: Null 0, MCU 1, BLE 2.
/// </summary>
public enum FirewareType
{
    Null = 0,
    MCU = 1,
    BLE = 2,
}
