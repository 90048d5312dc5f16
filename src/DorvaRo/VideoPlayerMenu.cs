using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace DorvaRo
{
    /// <summary>
    /// A menu of the flat player: its title shows the chosen entry, items are its entries, those
    /// of the layout and those the player adds from a template.
    /// </summary>
    public class VideoPlayerMenu : MonoBehaviour
    {
        public Text m_title;
        public List<BFButton> items = new List<BFButton>();

        /// <summary>
        /// Makes the item one of this menu's entries.
        /// </summary>
        public void AddSubItem(MenuSubItem item)
        {
            item.parentPanel = this;
        }
    }
}
