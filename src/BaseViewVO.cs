/// <summary>
/// Empty BaseVO subclass; CenterViewVO and SideViewVO derive from it.
/// </summary>
public class BaseViewVO : BaseVO {
}
