/// <summary>
/// Carries a resource type code and its res_id string, with no behaviour of its own.
/// </summary>
public class DownLoadCompletedData
{
    public int type;
    public string res_id;

    public DownLoadCompletedData()
    {
    }
}
