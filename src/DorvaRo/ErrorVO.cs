namespace DorvaRo
{
    /// <summary>
    /// The error a request reports to its ErrorCallBack.
    /// </summary>
    public class ErrorVO
    {
    }
}
