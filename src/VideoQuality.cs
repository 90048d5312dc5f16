/// <summary>
/// Picture qualities of an online video, lowest first. The flat player's quality menu lists them
/// from QAuto down, one button each. QAuto lets a sliced stream choose its own bandwidth.
/// </summary>
public enum VideoQuality
{
    Q240P = 1, //流畅
    Q480P = 2, //标清
    Q720P = 3, //高清
    Q1080P = 4, //超清
    Q4K = 5, //4K
    QAuto = 6, //自动
}
