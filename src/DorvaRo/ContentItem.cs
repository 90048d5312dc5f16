using UnityEngine;

namespace DorvaRo
{
    /// <summary>
    /// A header tab or tile that keeps the data it was filled from, such as the HeadNavItemData of
    /// a top nav tab, so a click can pass it on.
    /// </summary>
    public class ContentItem : MonoBehaviour
    {
        public object Data;
    }
}
