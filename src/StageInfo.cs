/// <summary>
/// One stage record of the stage table, keyed by its ID.
/// </summary>
public class StageInfo
{
}
