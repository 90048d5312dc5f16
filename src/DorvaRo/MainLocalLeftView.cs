/*
 * The left column of the local media page, with four tab buttons: local, downloading, downloaded
 * and fly-screen. Each click handler stores a subtype on the top view, resets the other three
 * buttons to normal, toggles the category bar and sends the matching init notification, which
 * MainLocalDetailsViewAction handles, together with the stored page. InitLocalBtn runs as a
 * coroutine: it sets the page and focus, then replays one click on the next frame. The static
 * Instance points at the most recently awakened view.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace DorvaRo
{
    public class MainLocalLeftView : BaseView
    {

        #region Internal implementation

        public BFButton localBtn;
        public BFButton downloadBtn;
        public BFButton downloadedBtn;
        public BFButton flyBtn;

        /// <summary>
        /// From 0 to 3
        /// </summary>
        private int _focusIndex = 0;
        /// <summary>
        /// Set only by InitLocalBtn and sent with each tab's init notification.
        /// </summary>
        private int _currentPage;

        /// <summary>
        /// Assigned in Awake, so the latest view to wake replaces any earlier one.
        /// </summary>
        public static MainLocalLeftView Instance = null;


        public void Awake()
        {
            Instance = this;
        }

        #endregion


        #region UGUI system


        public override void ViewBind()
        {
            base.ViewBind();
            //view action apply;
            RegisterAction(typeof(MainLocalLeftViewAction).Name);
        }
        #endregion


        #region Event handling
        public void OnEnable()
        {
            base.OnEnable();
            // The handlers are assigned with "=" on each enable, so enabling again replaces them
            // instead of stacking duplicates.
            localBtn.onClick = () =>
            {
                Debug.Log("============本地存储按钮点击===========");
                LocalBtnClick();
            };
            downloadBtn.onClick = () =>
            {
                Debug.Log("==========下载按钮点击=============");
                DownloadBtnClick();
            };
            downloadedBtn.onClick = () =>
            {
                Debug.Log("=======已下载按钮点击====");
                DownloadedBtnClick();
            };
            flyBtn.onClick = () =>
            {
                Debug.Log("=======飞屏按钮点击====");
                FlyBtnClick();
            };
        }



        /// <summary>
        /// Forwards clickability to MainLocalCategoryView.Instance: the local tab passes true and
        /// the fly tab passes false.
        /// </summary>
        public void RefshAction(bool Clickable)
        {
            MainLocalCategoryView.Instance.Refsh(Clickable);
        }

        #endregion

        #region Handle command
        /// <summary>
        /// Stores the local subtype and client-content horizontal data, enables the category bar,
        /// sends the local init with _currentPage, sets focus 0 and clears
        /// BFLocalDetail._forwarding.
        /// </summary>
        private void LocalBtnClick()
        {
            ViewInfo topViewInf = App.UIMgr.GetTopStackView();
            topViewInf.SetSubType(((int)GlobalContentSubtype.UserOwnLocal).ToString());
            topViewInf.SetHorizonalVersionData((int)GlobalContentype.ClientContent, (int)GlobalContentSubtype.UserOwnLocal);//本地视频
            downloadBtn.SetNormal();
            downloadedBtn.SetNormal();
            flyBtn.SetNormal();

            App.Notifier.SendNotification("LocalCatogaryEnable");
            RefshAction(true);
            App.Notifier.SendNotification("LocalViewInitLocalData", _currentPage);
            _focusIndex = 0;
            BFLocalDetail._forwarding = false;
        }

        /// <summary>
        /// Like the local click, but the category bar is disabled and RefshAction is not called.
        /// </summary>
        private void DownloadBtnClick()
        {
            ViewInfo topViewInf = App.UIMgr.GetTopStackView();
            topViewInf.SetSubType(((int)GlobalContentSubtype.UserOwnLocal_Downloading).ToString());
            topViewInf.SetHorizonalVersionData((int)GlobalContentype.ClientContent, (int)GlobalContentSubtype.UserOwnLocal_Downloading);
            localBtn.SetNormal();
            downloadedBtn.SetNormal();
            flyBtn.SetNormal();

            App.Notifier.SendNotification("LocalCatogaryDisable");
            App.Notifier.SendNotification("LocalViewInitDownloadData", _currentPage);
            _focusIndex = 1;
            BFLocalDetail._forwarding = false;

        }

        /// <summary>
        /// Stores the downloaded subtype, disables the category bar, sends the downloaded init with
        /// the page, sets focus 2 and clears _forwarding.
        /// </summary>
        private void DownloadedBtnClick()
        {
            BFLocalDetail._forwarding = false;
            ViewInfo topViewInf = App.UIMgr.GetTopStackView();
            topViewInf.SetSubType(((int)GlobalContentSubtype.UserOwnLocal_Download).ToString());
            topViewInf.SetHorizonalVersionData((int)GlobalContentype.ClientContent, (int)GlobalContentSubtype.UserOwnLocal_Download);

            localBtn.SetNormal();
            downloadBtn.SetNormal();
            flyBtn.SetNormal();

            App.Notifier.SendNotification("LocalCatogaryDisable");
            App.Notifier.SendNotification("LocalViewInitDownloadedData", _currentPage);
            _focusIndex = 2;
            BFLocalDetail._forwarding = false;

        }

        /// <summary>
        /// Sets only the subtype, with no horizontal data, and sends the fly init without a
        /// payload, which the handler treats as the null-data case. _forwarding is not cleared
        /// here, so the handler's forwarding branch can still run.
        /// </summary>
        public void FlyBtnClick()
        {
            UnityEngine.Debug.Log("xx,MainLocalLeftView,FlyBtnClick");
            Debug.Log("dev: ========This is Fly Btn Click");
            ViewInfo topViewInf = App.UIMgr.GetTopStackView();
            topViewInf.SetSubType(((int)GlobalContentSubtype.ComputerFeiping).ToString());

            localBtn.SetNormal();
            downloadBtn.SetNormal();
            downloadedBtn.SetNormal();
            App.Notifier.SendNotification("LocalCatogaryEnable");
            RefshAction(false);
            App.Notifier.SendNotification("LocalViewInitFlyData");
            _focusIndex = 3;
        }
        #endregion

        #region public methods

        /// <summary>
        /// init the button which focused. focusIndex
        /// From 0 to 3
        /// </summary>
        /// <param name="focusIndex"></param>
        public IEnumerator InitLocalBtn(int focusIndex, int pageNumber)
        {
            _currentPage = pageNumber;
            _focusIndex = focusIndex;
            // Waits one frame, so the click replay runs on the next frame rather than inside the
            // caller.
            yield return 0;
            switch (_focusIndex)
            {
                case 0:
                    LocalBtnClick();
                    localBtn.SetSelectable();
                    break;
                case 1:
                    DownloadBtnClick();
                    downloadBtn.SetSelectable();
                    break;
                case 2:
                    DownloadedBtnClick();
                    downloadedBtn.SetSelectable();
                    break;
                case 3:
                    Debug.Log("dev :===MainLocalLeftView =========send msg to FlyBtnClick");
                    // Focus 3 runs the downloading click first and then the fly click, so both
                    // init notifications are sent in that order and the category bar ends enabled.
                    // A focus outside 0 to 3 does nothing.
                    DownloadBtnClick();
                    FlyBtnClick();
                    flyBtn.SetSelectable();
                    break;
            }
        }
        #endregion
    }
}
