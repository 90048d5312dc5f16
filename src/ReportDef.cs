/// <summary>
/// Values arrive as numeric strings and are parsed with int.Parse. ClientContent is -1, which sends
/// redirects to subtype dispatch. Routing also depends on the ranges 1–8 and 9–14, so renumbering
/// changes which view opens.
/// </summary>
public enum GlobalContentype
{
    /// <summary>
    /// 0 is the default of an unset value and has its own route to the home head view.
    /// </summary>
    EMPTY = 0,
    /// <summary>
    /// 视频
    /// </summary>
    Movie = 1,
    /// <summary>
    /// 全景图片
    /// </summary>
    Picture = 2,
    /// <summary>
    /// 普通图片
    /// </summary>
    Over360Pic = 3,
    /// <summary>
    /// 原生视频,已废弃
    /// </summary>
    Video = 4,
    /// <summary>
    /// 直播
    /// </summary>
    Live = 5,
    /// <summary>
    /// 应用
    /// </summary>
    App = 6,
    /// <summary>
    /// 游戏
    /// </summary>
    Game = 7,
    /// <summary>
    /// 专题
    /// </summary>
    Topic = 8,
    /// <summary>
    /// 频道
    /// </summary>
    Channel = 9,
    /// <summary>
    /// 栏目导航
    /// </summary>
    CollumnNav = 10,
    /// <summary>
    /// 类别
    /// </summary>
    Category = 11,
    /// <summary>
    /// 直播分论坛
    /// </summary>
    LiveSite = 12,
    /// <summary>
    /// H5网页
    /// </summary>
    HTML5 = 13,
    /// <summary>
    /// 榜单
    /// </summary>
    Bangdan = 14,
    /// <summary>
    /// 福利社
    /// </summary>
    Fuli = 15,
    /// <summary>
    /// 客户端内容
    /// </summary>
    ClientContent = -1,
}

/// <summary>
/// Explicit values stop at Remommandtype (27). The members after it count on from 28, ending with
/// NativePictureDirectly at 37. No member holds 26. Inserting a member shifts every later number,
/// and those numbers arrive as strings from launch requests.
/// </summary>
public enum GlobalContentSubtype
{
    /// <summary>
    /// 无类型
    /// </summary>
    Empty = 0,
    /// <summary>
    /// 更多模式
    /// </summary>
    ListMore = 1,
    /// <summary>
    /// 历史记录
    /// </summary>
    History = 2,
    /// <summary>
    /// 用户本地视频
    /// </summary>
    UserOwnLocal = 3,
    /// <summary>
    /// 用户订阅
    /// </summary>
    Subscribe = 4,
    /// <summary>
    /// 魔豆充值
    /// </summary>
    ModouDeposit = 5,
    /// <summary>
    /// 魔豆商城
    /// </summary>
    ModouStore = 6,
    /// <summary>
    /// 更换模式
    /// </summary>
    FreshGuide = 7,
    /// <summary>
    /// 任务
    /// </summary>
    Task = 8,
    /// <summary>
    /// 设置
    /// </summary>
    Setting = 9,
    /// <summary>
    /// 清理内存
    /// </summary>
    IncreaseSysSpeed = 10,
    /// <summary>
    /// 关于魔镜
    /// </summary>
    About = 11,
    /// <summary>
    /// 问卷调研
    /// </summary>
    FriendlyInvestigation = 12,
    /// <summary>
    /// 内容模式
    /// </summary>
    ContentMethod = 13,
    /// <summary>
    /// 皮肤
    /// </summary>
    Skin = 14,
    /// <summary>
    /// 电脑飞屏
    /// </summary>
    ComputerFeiping = 15,
    /// <summary>
    /// 帮助中心
    /// </summary>
    HelpCenter = 16,
    /// <summary>
    /// 陀螺仪校准
    /// </summary>
    GyroAjust = 17,
    /// <summary>
    /// 蓝牙手柄说明
    /// </summary>
    BluetoothIntroduction = 18,
    /// <summary>
    /// 眼镜详情
    /// </summary>
    GlassDetail = 19,
    /// <summary>
    /// 眼镜高级设置
    /// </summary>
    GlassAdvanceSetting = 20,
    /// <summary>
    /// 用户信息设置
    /// </summary>
    UserInfo = 21,
    /// <summary>
    /// 游戏
    /// </summary>
    OpenGame = 22,
    /// <summary>
    /// 直接打开在线全景视频
    /// </summary>
    OpenOnline360VideoDirectly = 23,
    /// <summary>
    /// 直接打开在搜2D视频
    /// </summary>
    OpenOnline2DVideoDirectly = 24,
    /// <summary>
    /// 打开未知本地视频
    /// </summary>
    OpenLocalUnknownVideoDirectly = 25,
    /// <summary>
    /// 直接跳苔子喜欢的
    /// </summary>
    Remommandtype = 27,
    /// <summary>
    /// 直接打开在搜全景图片
    /// </summary>
    PicOnline360Directly,
    /// <summary>
    /// 直接打开在搜漫游
    /// </summary>
    PicOnline360ManyouDirectly,
    /// <summary>
    /// 直播流
    /// </summary>
    LiveDirectly,
    /// <summary>
    /// 进入用户文罗姆中心
    /// </summary>
    UserAccount,
    /// <summary>
    /// 直接打开本地3D视频
    /// </summary>
    OpenLocal3DVideoDirectly,
    /// <summary>
    /// 直接打开本地在线漫游文件
    /// </summary>
    OpenLocal360ManyouDirectly,
    /// <summary>
    /// 我的下载页面
    /// </summary>
    UserOwnLocal_Download,
    /// <summary>
    /// 我的下载中页面
    /// </summary>
    UserOwnLocal_Downloading,
    /// <summary>
    /// 直接打开网盘视频
    /// </summary>
    NetDiskVideoDirectly,
    /// <summary>
    /// 直接打开本地在线全景文件
    /// </summary>
    NativePictureDirectly,
}
