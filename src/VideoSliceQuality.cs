/// <summary>
/// Pairs a VideoQuality with a display name and an integer mBits.
/// </summary>
public class VideoSliceQuality
{
    public VideoQuality mQuality;
    public string mName;
    public int mBits;
}
