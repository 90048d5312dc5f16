/*
 * Switches the player's decoder. Show parses Param as a BraneTroType name, hands it to
 * SwitchPlayer and stores it in VideoParameter.DecodeType, while SelectItemState toggles the
 * HoverImage child.
 */
using AlvoMex;

namespace DorvaRo
{
    public class DecodeItem : PopItem
    {
        private VideoPlayerManager _videoPlayerManager;
        private PlayViewDataController _playViewDataController;
        protected override void OnLoad()
        {
            base.OnLoad();
            _playViewDataController = Singleton<PlayViewDataController>.Instance;
            _videoPlayerManager = Singleton<PlayViewDataController>.Instance.VideoPlayerManager;
        }

        protected override void Show()
        {
            base.Show();

            // Enum.Parse throws ArgumentException when Param is not a BraneTroType name; in that
            // case neither the player nor DecodeType changes.
            _videoPlayerManager.SwitchPlayer((BraneTroType)System.Enum.Parse(typeof(BraneTroType), Param));

            _playViewDataController.VideoParameter.DecodeType = (BraneTroType)System.Enum.Parse(typeof(BraneTroType), Param);
        }

        public void SelectItemState(bool isActive)
        {
            if (transform.FindChild("HoverImage")) { //search
                transform.FindChild("HoverImage").gameObject.SetActive(isActive);
            }
        }
    }
}
