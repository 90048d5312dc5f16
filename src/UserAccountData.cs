/// <summary>
/// 用户帐号信息
/// </summary>
public class UserAccountData
{
    /// <summary>
    /// Every field is a string, including uid, mobile and both Modou balances, so numeric use needs
    /// parsing.
    /// </summary>
    public string uid;
    public string userName;
    public string nickName;
    public string mobile;
    public string email;
    public string rechargeModou;
    public string giftModou;
    public string logoUrl;
}
