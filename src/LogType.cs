/// <summary>
/// Kinds of play report ("vv") the players send; the number goes out as vvtype.
/// </summary>
public enum LogType
{
    eVVStart = 1, //开始播放
    eVVReady = 2, //准备完成
    eVVEnd = 3, //播放结束
    eVVError = 4, //播放出错
    eLocalStart = 5, //本地视频开始
}
