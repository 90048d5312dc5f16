using UnityEngine;
using UnityEngine.UI;

namespace DorvaRo
{
    /// <summary>
    /// A button whose icon shows what a click does, e.g. the play/pause button.
    /// </summary>
    public class BFSwitchButton : BFButton
    {
        public Image icon;

        /// <summary>
        /// Shows the sprite of that name from Resources/UI.
        /// </summary>
        public void SwitchImage(string spriteName)
        {
            icon.sprite = Resources.Load<Sprite>("UI/" + spriteName);
        }
    }
}
