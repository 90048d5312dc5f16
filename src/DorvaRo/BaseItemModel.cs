/*
 * Unity components carrying an integer id, with a subclass adding two URL strings.
 */
using UnityEngine;

namespace DorvaRo
{
    public class BaseItemModel : MonoBehaviour
    {
        public int id;
    }

    /// <summary>
    /// 详情页数据模型
    /// </summary>
    public class DetailItemModel : BaseItemModel
    {
        public string defaultUrl;
        public string navUrl;
    }
}
