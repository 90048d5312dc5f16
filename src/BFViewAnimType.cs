/// <summary>
/// BringIn is 0 and BringBack is 1, in declaration order; None, no animation, comes after them.
/// </summary>
public enum BFViewAnimType
{
    BringIn,
    BringBack,
    None,
}
