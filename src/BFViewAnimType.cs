/// <summary>
/// BringIn is 0 and BringBack is 1, in declaration order.
/// </summary>
public enum BFViewAnimType
{
    BringIn,
    BringBack,
}
