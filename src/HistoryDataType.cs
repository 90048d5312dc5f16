/*
 * Local is 0, Online is 1, and All takes the next value, 2.
 */
using DorvaRo;

public enum HistoryDataType
{
    Local = 0,
    Online = 1,
    All,
}
