using DorvaRo;

/// <summary>
/// 历史记录服务接口
/// </summary>
public interface IHistoryService : IService
{
    /// <summary>
    /// 写入本地历史记录
    /// </summary>
    /// <param name="data"></param>
    void WriteLocalHistory(HistoryData data);

    /// <summary>
    /// 根据视频名称读取本地历史记录
    /// </summary>
    /// <param name="videoName">视频名称</param>
    /// <returns></returns>
    HistoryData ReadLocalHistoryByName(string videoName);

    /// <summary>
    /// 读取所有本地历史记录
    /// </summary>
    void ReadAllLocalHistory();

    /// <summary>
    /// 写入在线历史记录
    /// </summary>
    /// <param name="data"></param>
    void WriteOnlineHistroy(HistoryData data);

    /// <summary>
    /// 根据视频ID读取在线历史记录
    /// </summary>
    /// <param name="videoID">视频ID</param>
    /// <returns></returns>
    HistoryData ReadOnlineHistoryById(string videoID);

    /// <summary>
    /// 读取所有在线观看历史
    /// </summary>
    void ReadAllOnlineHistory();

    /// <summary>
    /// 写入历史记录
    /// </summary>
    /// <param name="data"></param>
    void WriteHistory(HistoryData data);

    /// <summary>
    /// 根据某一个值读取历史记录
    /// </summary>
    /// <param name="value">某个值 在线是(id 本地(name)</param>
    /// <returns></returns>
    HistoryData ReadHistory(string value, HistoryDataType type);

    /// <summary>
    /// 读取所有历史记录
    /// </summary>
    void ReadAllHistory(HistoryDataType type);

    /// <summary>
    /// 根据页码读取历史记录
    /// </summary>
    /// <param name="page">页码</param>
    /// <param name="count">页码数量</param>
    void ReadHistoryByPage(int page, int count);
}
