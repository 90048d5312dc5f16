/// <summary>
/// Base of the data objects the views are bound to.
/// </summary>
public class BaseVO
{
}
