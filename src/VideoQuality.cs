/// <summary>
/// Picture qualities of an online video. QAuto lets a sliced stream choose its own bandwidth.
/// </summary>
public enum VideoQuality
{
    QAuto = 0, //自动
}
