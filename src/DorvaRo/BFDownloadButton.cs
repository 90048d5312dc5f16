using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace DorvaRo
{
    /// <summary>
    /// The download control of a detail page or a card: the download button (normalBtn), the
    /// progress shown while the resource downloads, and the button that opens what was downloaded
    /// (openBtn); a game that is downloaded but not installed shows installBtn, which does what
    /// openBtn does unless the page wires it itself. While downloading it watches
    /// DownloadProgressSubject; when the device reports its resource finished it shows openBtn and
    /// sends "RefreshDownloadBtn" with the resource's type and id, so the page can rebind it.
    /// </summary>
    public class BFDownloadButton : MonoBehaviour, IObserver
    {
        public BFButton normalBtn;
        public BFButton openBtn;
        public BFButton installBtn;
        public GameObject downloadingObj;
        public Text progressText;

        public GameDownloadStateType gameDownloadType;

        private string _resId;
        private bool _isWatching = false;

        /// <summary>
        /// The watch ends with the button, so a finish during the subject's round drops no other
        /// watcher.
        /// </summary>
        void OnDestroy()
        {
            if (_isWatching)
            {
                _isWatching = false;
                DownloadProgressSubject.Instance.Detach(this);
            }
        }

        /// <summary>
        /// Shows the state of a resource as the device keeps it.
        /// </summary>
        public void CheckDownloadType(int type, string resId, string title, string downloadUrl)
        {
            DownloadStateType state = Services.DownloadService.GetDownloadState(type, resId, title, downloadUrl);
            if (state == DownloadStateType.Downloaded)
            {
                SetOpenType();
            }
            else if (state == DownloadStateType.Unload || state == DownloadStateType.Error || state == DownloadStateType.Abort)
            {
                SetNormalType();
            }
            else
            {
                SetDownloadType(resId);
            }
        }

        /// <summary>
        /// Shows the state of a game as the device keeps it, and gives it.
        /// </summary>
        public GameDownloadStateType CheckGameDownloadType(string resId, int type, string title, string downloadUrl, string packageName, int versionCode)
        {
            gameDownloadType = Services.DownloadService.GetGameDownloadState(type, title, downloadUrl, packageName, versionCode);
            switch (gameDownloadType)
            {
                case GameDownloadStateType.Downloading:
                    SetDownloadType(resId);
                    break;
                case GameDownloadStateType.Install:
                case GameDownloadStateType.Unzip:
                    Show(installBtn);
                    if (installBtn.onClick == null)
                    {
                        installBtn.onClick = () => { if (openBtn.onClick != null) openBtn.onClick(); };
                    }
                    break;
                case GameDownloadStateType.Play:
                    SetOpenType();
                    break;
                default:
                    SetNormalType();
                    break;
            }
            return gameDownloadType;
        }

        public void SetNormalType()
        {
            Show(normalBtn);
            normalBtn.Clickable = true;
        }

        /// <summary>
        /// The download button stays in sight but does nothing.
        /// </summary>
        public void SetDisable()
        {
            Show(normalBtn);
            normalBtn.Clickable = false;
        }

        public void SetOpenType()
        {
            Show(openBtn);
        }

        /// <summary>
        /// Shows the progress of the resource's download; askProgress asks the device for it at
        /// once, as for a download that was already under way.
        /// </summary>
        public void SetDownloadType(string resId, bool askProgress = true)
        {
            _resId = resId;
            Show(null);
            downloadingObj.SetActive(true);
            progressText.text = "0%";
            if (!_isWatching)
            {
                _isWatching = true;
                DownloadProgressSubject.Instance.Attach(this);
            }
            if (askProgress)
            {
                Services.DownloadService.GetAllDownload();
            }
        }

        public void OnUpdate(object obj)
        {
            Dictionary<string, DownloadingData> progress = (Dictionary<string, DownloadingData>)obj;
            if (_resId != null && progress.ContainsKey(_resId))
            {
                progressText.text = progress[_resId].download_progress + "%";
            }
        }

        public void OnFinish(object obj)
        {
            DownLoadCompletedData data = (DownLoadCompletedData)obj;
            if (data.res_id != _resId)
            {
                return;
            }
            SetOpenType();
            App.Notifier.SendNotification(NotificationNames.RefreshDownloadBtn, data.type, int.Parse(data.res_id));
        }


        private void Show(BFButton button)
        {
            normalBtn.gameObject.SetActive(button == normalBtn);
            openBtn.gameObject.SetActive(button == openBtn);
            if (installBtn != null)
            {
                installBtn.gameObject.SetActive(button == installBtn);
            }
            downloadingObj.SetActive(false);
        }
    }
}
