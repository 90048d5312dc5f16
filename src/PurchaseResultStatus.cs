/// <summary>
/// Result of UserService.Pay as the device reports it (AndroidProxy.sendPayStatus).
/// </summary>
public enum PurchaseResultStatus
{
    Succeed = 0,
    MagicBeansInsufficient = 1,
    MagicTokensInsufficient = 2,
    Purchased = 3,
    Failed = 4,
}
