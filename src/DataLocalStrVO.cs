using System.Collections.Generic;

/// <summary>
/// 本地语言文件
/// 数据格式:
/// {
/// "root":{
///     "chinese":{
///        "key1":"value1",
///        "key2":"value2"                
///     },
///     "english":{
///        "key1":"value1",
///        "key2":"value2"
///     }
///   }
/// }   
/// </summary>
public class DataLocalStrVO 
{
    /// <summary>
    /// Language name to a map of key to text, as in the format above.
    /// </summary>
    public Dictionary<string, Dictionary<string, string>> root;
}
