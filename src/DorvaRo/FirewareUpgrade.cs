namespace DorvaRo
{
    /// <summary>
    /// The headset's firmware upgrade. CheckUpdate asks the device for new firmware; the device
    /// answers through AndroidProxy: an offer, shown as the upgrade hint; once the user accepts,
    /// the upload progress; and at last the headset's upgrade result. An offer stays pending
    /// (IsWaitingUpgrade) until its upload starts, so a later start shows it again instead of
    /// asking the device anew.
    /// </summary>
    public class FirewareUpgrade
    {
        private static FirewareUpgrade _instance;

        /// <summary>
        /// The stage of the running upgrade; the progress popup and the input manager move it on.
        /// </summary>
        public static UpgradeStatus CurrentUpgradeStatus = UpgradeStatus.None;

        /// <summary>
        /// The firmware of the pending offer or of the running upload.
        /// </summary>
        public static FirewareType CurrentFirewareType = FirewareType.Null;

        private static bool _isWaitingUpgrade = false;
        private FirewareUpgradeMode _upgradeMode = FirewareUpgradeMode.Null;

        /// <summary>
        /// Created on first use, which also hooks the device's firmware callbacks.
        /// </summary>
        public static FirewareUpgrade Instance
        {
            get
            {
                if (_instance == null)
                {
                    _instance = new FirewareUpgrade();
                }
                return _instance;
            }
        }

        /// <summary>
        /// True while an offer has been made and its upload has not started.
        /// </summary>
        public static bool IsWaitingUpgrade
        {
            get { return _isWaitingUpgrade; }
        }

        private FirewareUpgrade()
        {
            AndroidProxy.Instance.FirewareUpdateCallback = OnFirewareUpdate;
            AndroidProxy.Instance.FirewareUpdateProgressCallback = OnFirewareUpdateProgress;
            AndroidProxy.Instance.HMDUpgradeResultCallback = OnHMDUpgradeResult;
        }

        /// <summary>
        /// Asks the device whether new firmware is out. The answer, if any, comes later as an offer.
        /// </summary>
        public void CheckUpdate()
        {
            Services.FirewareService.CheckFirewareUpdate();
        }

        /// <summary>
        /// Shows the pending offer's hint again.
        /// </summary>
        public void WaitFirewareUpgrade()
        {
            App.Notifier.SendNotification("OpenFirewareUpdateHintView", (int)CurrentFirewareType, (int)_upgradeMode);
        }

        /// <summary>
        /// The device calls back on its own thread, so each answer is handled on the main thread.
        /// </summary>
        private void OnFirewareUpdate(FirewareType type, FirewareUpgradeMode mode)
        {
            Loom.QueueOnMainThread(() =>
            {
                CurrentFirewareType = type;
                _upgradeMode = mode;
                _isWaitingUpgrade = true;
                WaitFirewareUpgrade();
            });
        }

        private void OnFirewareUpdateProgress(FirewareType type, float progress)
        {
            Loom.QueueOnMainThread(() =>
            {
                CurrentFirewareType = type;
                _isWaitingUpgrade = false;
                App.Notifier.SendNotification("PostFirewareUpdateProgress", (int)type, progress);
            });
        }

        /// <summary>
        /// The upgrade is over either way; a failure is reported by the popup's close.
        /// </summary>
        private void OnHMDUpgradeResult(bool isSucceed)
        {
            Loom.QueueOnMainThread(() =>
            {
                CurrentUpgradeStatus = UpgradeStatus.None;
                App.Notifier.SendNotification("ClosePopFirewareUpdateView", isSucceed);
            });
        }
    }
}
