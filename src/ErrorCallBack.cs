using BestHTTP;
using DorvaRo;

/// <summary>
/// 错误回调
/// </summary>
/// <param name="vo">错误信息数据对象</param>
public delegate void ErrorCallBack(ErrorVO vo);
