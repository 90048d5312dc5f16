/*
 * Network error view; binding registers NetErrorViewAction as its action.
 */
using Horizon;

public class NetErrorView : BaseView
{
    public override void ViewBind()
    {
        base.ViewBind();
        RegisterAction(typeof(NetErrorViewAction).Name);
    }
}
