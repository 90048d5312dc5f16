/// <summary>
/// Members count up from 0 in declaration order. Reordering changes each value.
/// </summary>
public enum Etype
{
    /// <summary>
    /// 激活
    /// </summary>
    vv,
    /// <summary>
    /// 页面PV
    /// </summary>
    pv,
    /// <summary>
    /// 点击
    /// </summary>
    click,
    /// <summary>
    /// 操作
    /// </summary>
    control,
    /// <summary>
    /// 播放完成
    /// </summary>
    finish,
    /// <summary>
    /// 白名单退出
    /// </summary>
    whitelist,
}

/// <summary>
/// Members count up from 0 to 10 in declaration order. Reordering changes each value.
/// </summary>
public enum Clicktype
{
    /// <summary>
    /// 播放
    /// </summary>
    play,
    /// <summary>
    /// 打开
    /// </summary>
    open,
    /// <summary>
    /// 下载
    /// </summary>
    download,
    /// <summary>
    /// 安装
    /// </summary>
    install,
    /// <summary>
    /// 更新
    /// </summary>
    update,
    /// <summary>
    /// 跳转
    /// </summary>
    jump,
    /// <summary>
    /// 支付
    /// </summary>
    pay,
    /// <summary>
    /// 上一集
    /// </summary>
    prev,
    /// <summary>
    /// 切换视频
    /// </summary>
    cut,
    /// <summary>
    /// 激活
    /// </summary>
    IDOK,
    /// <summary>
    /// 解锁
    /// </summary>
    unlocked
}
