/// <summary>
/// The headset model, as the device answers FirewareService.GetPCIType.
/// </summary>
public enum PCIType
{
    GALVETIX5 = 1,
    HZN = 2,
}
