/// <summary>
/// Whether the signed-in user has bought a resource, as the device answers UserService.CheckUserPayed
/// (AndroidProxy.sendIfPayed).
/// </summary>
public enum PurchasedStatus
{
    NonPuchased = 0,
    Purchased = 1,
    Failed = 2,
}
