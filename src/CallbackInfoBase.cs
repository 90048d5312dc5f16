/// <summary>
/// Android回调数据基类
/// </summary>
public class CallbackInfoBase
{
    /// <summary>
    /// Empty base with no members; it holds no callback data itself.
    /// </summary>
    public CallbackInfoBase ()
    {
    }
}
