/// <summary>
/// Only 0, 3 and 4 have members. Other numbers cast to unnamed values.
/// </summary>
public enum FirewareUpgradeMode
{
    Null = 0,
    Forced = 3, /* 强制 */
    Unforced = 4, /* 非强制 */
}
