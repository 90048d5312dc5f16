/// <summary>
/// The device's network connection. The numbers are those the device answers to
/// PublicService.GetNetworkType; its broadcast (AndroidProxy.sendNetworkChange) only tells none,
/// mobile or Wi-Fi, and AndroidCallback asks for the mobile kind.
/// </summary>
public enum NetworkType
{
    None = 0,
    Wifi = 1,
    SecondG = 2,
    ThirdG = 3,
    ForthG = 4,
}
