using AlvoMex;

namespace DorvaRo
{
    /// <summary>
    /// A quality entry of the panorama player: Param is the quality's name, mTitle its title. A
    /// click switches the player to it and closes the settings.
    /// </summary>
    public class DefinitionItem : PopItem
    {
        public string mTitle;

        protected override void Show()
        {
            base.Show();
            Singleton<PlayViewDataController>.Instance.VideoPlayerManager.ChangeQuality(Param);
            App.Notifier.SendNotification("CloseSettingView");
        }

        public void SelectItemButtonByLive()
        {
            SelectItemButton();
        }
    }
}
