namespace DorvaRo
{
    /// <summary>
    /// Kinds of service proxy.
    /// </summary>
    public enum ProxyType
    {
        MovieDetail,
    }
}
