using System.Collections.Generic;

/// <summary>
/// The stage table. The launcher ships no stages, so InitData leaves the dictionary it was made
/// with empty.
/// </summary>
public class StageDB
{
    private Dictionary<int, StageInfo> _stages;

    public StageDB(Dictionary<int, StageInfo> stages)
    {
        _stages = stages;
    }

    public void InitData()
    {
        _stages.Clear();
    }
}
