using System;
using UnityEngine.UI;

namespace DorvaRo
{
    /// <summary>
    /// An entry of a VideoPlayerMenu. A click makes it the chosen one among the entries beside it,
    /// then runs onClick and onClickCallBack, which gets the entry and its actionData.
    /// </summary>
    public class MenuSubItem : BFButton
    {
        public VideoPlayerMenu parentPanel;
        public Action<BFFocusNavigation> onClickCallBack;

        /// <summary>
        /// The entry's label.
        /// </summary>
        public Text m_titleText
        {
            get
            {
                Awake();
                return text;
            }
        }

        public override void OnClick()
        {
            if (!Clickable || (!_repeatOnChosen && _isSelectable))
            {
                return;
            }
            base.OnClick();
            foreach (MenuSubItem item in transform.parent.GetComponentsInChildren<MenuSubItem>())
            {
                item.SetNormal();
            }
            SetSelectable();
            if (onClickCallBack != null)
            {
                onClickCallBack(this);
            }
        }
    }
}
