namespace DorvaRo
{
    /// <summary>
    /// Proxy of the user's account. The account itself comes from the device, through
    /// Services.UserService, so this proxy makes no request of its own.
    /// </summary>
    public class UserInfoProxy : BaseProxy
    {
        /// <summary>
        /// The URL is read from App.Server at construction time, so App.Server must exist first.
        /// </summary>
        public UserInfoProxy(string proxyName)
            : base(proxyName)
        {
            url = App.Server.currentResourceServerUri;
        }
    }
}
