/*
 * Fills four BFLocalDetail panels (local files, active downloads, finished downloads and
 * fly-screen devices or resources) from platform callbacks. The view keeps one current LocalType,
 * set by SwitchDetail. Each callback or progress update turns its payload into LocalData rows for
 * the matching panel and drops the data when another type is current. Sort, page and refresh
 * requests go to the panel of the current type. OnEnable wires the panels once, later enables only
 * re-send page notifications, and OnDisable unhooks the handlers for the current type.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
using System.Linq;
using System.Xml.Serialization;
using System.Collections;

namespace DorvaRo
{
    /// <summary>
    /// One row type shared by all four lists, and each source fills only the fields it has. Local
    /// files set size, name, imagePath, length, lastModigy and videoPath, while fly devices set
    /// resID, name, ipport and imagePath.
    /// </summary>
    public class LocalData
    {
        public string resID;
        public string name;
        public string size;
        public int duration;

        public long lastModigy;

        public long length;

        public string precent;
        public string sDuration;
        public string imagePath;
        public string videoPath;
        public int itemType;
        public int type;
        public string package_name;
        public string download_url;
        public bool isStopDownload;
		public int video_dimension;
		public int is_panorama;
		public string versionCode;
        public int downloadState;
        public int sourceType;
        public string ipport;

        public string is_Dir;

        public string ParentDir;

        public string Rootpath;

        public string _canBeback;

        public string uri;
		public int is4k;
    }

    /// <summary>
    /// Pairs a row with play parameters. The parameterless constructor makes new empty instances of
    /// both, and the other stores the given references.
    /// </summary>
    public class LocalVideoVO
    {
		public LocalData mVideoData;
		public VideoViewparam mPlayParam;
		public LocalVideoVO()
		{
			mVideoData = new LocalData();
			mPlayParam = new VideoViewparam();
		}
		public LocalVideoVO(LocalData data,VideoViewparam param)
		{
			mVideoData = data;
			mPlayParam = param;
		}
    }

    /// <summary>
    /// Implements IObserver so DownloadProgressSubject can push progress to OnUpdate and
    /// completions to OnFinish. It detaches in OnDisable while downloads are current, or once the
    /// download list is empty.
    /// </summary>
    public class MainLocalDetailsView : BaseView, IObserver
    {
        public RectTransform localRect;
        public RectTransform downloadRect;
        public RectTransform downloadedRect;
        public RectTransform flyRect;

        public int maxItemCount = 6;

        public Text text;

        private BFLocalDetail _localDetail;
        private BFLocalDetail _downloadDetail;
        private BFLocalDetail _downloadedDetail;
        private BFLocalDetail _flyDetail;
        /// <summary>
        /// The current panel type: it picks the target of sort, page and refresh calls, and each
        /// data callback compares against it.
        /// </summary>
        private LocalType _localType;


        /// <summary>
        /// Set by any download progress update. RefreshDownloading reads it to tell whether
        /// progress arrived within three seconds of switching to downloads.
        /// </summary>
        private bool _updating;
        /// <summary>
        /// Panels are fetched and configured only on the first OnEnable.
        /// </summary>
        private bool _isFirst = true;
        /// <summary>
        /// While true, the next progress update rebuilds the download rows from scratch.
        /// SwitchDetail sets it again on each switch to downloads.
        /// </summary>
        private bool _isFirstInDownloading = true;
        /// <summary>
        /// Page index from SetPageNum, used when local or finished-download data arrives to restore
        /// that page.
        /// </summary>
        private int currentPage;

        public override void ViewBind()
        {
            base.ViewBind();

            RegisterAction(typeof(MainLocalDetailsViewAction).Name);
        }

        public void OnEnable()
        {
			// Added on every enable and removed in OnDisable, so one subscription exists per
			// enabled period.
			AndroidCallback.Instance.UsbDeviceStateCallback += UsbDeviceStateCallback;
			_updating=false;
			base.OnEnable ();
			// On later enables the panels already exist, so only the current panel re-sends its
			// page notification and the one-time setup below is skipped.
			if(!_isFirst)
			{
				switch(_localType)
				{
					case LocalType.local:
						StartCoroutine (_localDetail.SendPageNotifyCor());
						break;
					case LocalType.download:
						StartCoroutine (_downloadDetail.SendPageNotifyCor());
						break;
					case LocalType.downloaded:
						StartCoroutine (_downloadedDetail.SendPageNotifyCor());
						break;
					case LocalType.fly:
						StartCoroutine (_flyDetail.SendPageNotifyCor());
						break;
				}
				return;
			}
			_isFirst = false;

            // Each rect must carry a BFLocalDetail. All four panels share the one status Text,
            // which SwitchDetail and the callbacks use for loading and empty messages.
            this._localDetail = localRect.GetComponent<BFLocalDetail>();
            this._downloadDetail = downloadRect.GetComponent<BFLocalDetail>();
            this._downloadedDetail = downloadedRect.GetComponent<BFLocalDetail>();
            this._flyDetail = flyRect.GetComponent<BFLocalDetail>();
			

            this._flyDetail.localType = LocalType.fly;
            this._flyDetail.text = this.text;

            this._localDetail.localType = LocalType.local;
            this._downloadDetail.localType = LocalType.download;
            this._downloadedDetail.localType = LocalType.downloaded;

            this._localDetail.text = this.text;
            this._downloadDetail.text = this.text;
            this._downloadedDetail.text = this.text;

            StartCoroutine(SendNotify());
        }

        public void OnDisable()
        {
            // Only the handlers for the current type are removed; for downloads this means
            // detaching from progress updates.
            switch (_localType)
            {
                case LocalType.local:
				AndroidCallback.Instance.LocalVideoCallback -= LocalVideoCallback;
                    break;
                case LocalType.download:
                    DownloadProgressSubject.Instance.Detach(this);
                    break;
                case LocalType.downloaded:
                    RemoveDownloadedAction();
                    break;
                case LocalType.fly:
                    RemoveFlyAction();
                    break;
            }
			AndroidCallback.Instance.UsbDeviceStateCallback -= UsbDeviceStateCallback;

        }

		public void UsbDeviceStateCallback(bool state)
		{
			Debug.LogError ("qm->UsbDeviceStateCallback");
			StartCoroutine (UsbDeviceStateCallbackCor());
		}
		/// <summary>
		/// Waits 0.4 s before acting. Then, only when the local list is current, it unhooks the
		/// local callback and requests local data again with argument 1 via LocalViewInitLocalData.
		/// </summary>
		IEnumerator UsbDeviceStateCallbackCor()
		{
			yield return new WaitForSeconds (0.4f);
			switch (_localType)
			{
			case LocalType.local:
				AndroidCallback.Instance.LocalVideoCallback -= LocalVideoCallback;
				App.Notifier.SendNotification ("LocalViewInitLocalData",new object[]{1});
				break;
			}
		}
		public void Update()
		{
			if(UnityEngine.Input.GetKeyDown(KeyCode.Space))
			{
				UsbDeviceStateCallback (false);
			}
		}

        public void AddDownloadedAction()
        {
            AndroidCallback.Instance.DownloadedCallback += LoadDownloadCallback;
        }

        public void RemoveDownloadedAction()
        {
            // Removes the handler only while finished downloads are the current type.
            if (_localType != LocalType.downloaded)
                return;

            AndroidCallback.Instance.DownloadedCallback -= LoadDownloadCallback;
        }

        public void AddFlyAction()
        {
            // Earlier fly handlers are removed before all four are added, so repeated calls don't
            // stack subscriptions. The check looks only at the devices delegate.
            if (AndroidCallback.Instance.FlyScreenDevicesCallback != null)
            {
                RemoveFlyAction();
            }
            AndroidCallback.Instance.FlyScreenDevicesCallback += FlyScreenDevicesCallback;
            AndroidCallback.Instance.FlyScreenDeviceRourcesCallback += FlyScreenDeviceResourceCallback;
            AndroidCallback.Instance.FlyScreenServerPortCallback += FlyScreenServerPortCallback;
            AndroidCallback.Instance.FlyScreenExceptionCallback += FlyScreenExceptionCallback;
        }

        public void RemoveFlyAction()
        {
            AndroidCallback.Instance.FlyScreenDevicesCallback -= FlyScreenDevicesCallback;
            AndroidCallback.Instance.FlyScreenDeviceRourcesCallback -= FlyScreenDeviceResourceCallback;
            AndroidCallback.Instance.FlyScreenServerPortCallback -= FlyScreenServerPortCallback;
            AndroidCallback.Instance.FlyScreenExceptionCallback -= FlyScreenExceptionCallback;
        }

        public void AddLocalAction()
        {
            AndroidCallback.Instance.LocalVideoCallback += LocalVideoCallback;
        }

        public void RemoveLocalAction()
        {
            // Removes the handler only while the local list is current.
            if (_localType != LocalType.local)
                return;

            AndroidCallback.Instance.LocalVideoCallback -= LocalVideoCallback;
        }
		public void ClearPageView(){
			// Re-sends the download panel's page notification whatever the current type is.
			StartCoroutine(	this._downloadDetail.SendPageNotifyCor());
		}

        /// <summary>
        /// Hides all four panels and shows the shared text with a loading message. The panel for
        /// the new type becomes visible only when its data callback or progress update arrives.
        /// </summary>
        public void SwitchDetail(LocalType type)
        {
			Debug.Log ("xx,MainLocalDetailsView,LoadDownloadCallback,here open the Detail:" + "LocalType," + type);
			this._localDetail.gameObject.SetActive(false);
			this._downloadDetail.gameObject.SetActive(false);
			this._downloadedDetail.gameObject.SetActive(false);
			this._flyDetail.gameObject.SetActive(false);
			text.gameObject.SetActive(true);
            switch (type)
            {
                case LocalType.local:
                    _localType = LocalType.local;
					// Each case stores the type before anything else, because callbacks that
					// arrive later compare against it.
					this._localDetail.SetPageHideNotify();
                     text.text = "正在加载...";
                    break;
                case LocalType.download:
				// Also asks for all downloads and schedules RefreshDownloading 3 seconds later to
				// show the empty message if no progress has come in.
				Services.DownloadService.GetAllDownload();
                     _localType = LocalType.download;
					this._downloadDetail.SetPageHideNotify();
                     text.text = "正在加载...";
                    _isFirstInDownloading = true;
                    Invoke("RefreshDownloading", 3);

                    break;
                case LocalType.downloaded:
                      _localType = LocalType.downloaded;
					this._downloadedDetail.SetPageHideNotify();
                     text.text = "正在加载...";
                    break;
                case LocalType.fly:
				Debug.Log("tw : =========飞屏显示正在加载。。。");
                     _localType = LocalType.fly;
					this._flyDetail.SetPageHideNotify();
                     text.text = "正在加载...";
                    break;
            }
			Debug.Log ("xx,MainLocalDetailsView,LoadDownloadCallback,here open the Detail,end");
        }

        /// <summary>
        /// Runs 3 s after switching to downloads. If no progress update has set _updating by then,
        /// the text shows the empty-content message.
        /// </summary>
        private void RefreshDownloading()
        {
            if (!_updating)
            {
                text.text = "当前无内容";
            }
        }

        public void ScreenRefresh()
        {
            // Only the local and fly panels reload here; the download and finished-download cases
            // do nothing.
            switch (_localType)
            {
                case LocalType.local:
                     _localDetail.LocalRefresh();
                    break;
                case LocalType.download:
                    break;
                case LocalType.downloaded:
                      break;
                case LocalType.fly:
                    this._flyDetail.FlyScreenRefresh();
                    break;
            }
        }

		public void ForceRefreshFlyScreen()
		{
			this._flyDetail.FlyScreenRefresh();
		}
        public void SortByName()
        {
            // Sort requests reach only the panel of the current type.
            switch (_localType)
            {
                case LocalType.local:
                    _localDetail.SortByName();
                    break;
                case LocalType.download:
                    _downloadDetail.SortByName();
                    break;
                case LocalType.downloaded:
                    _downloadedDetail.SortByName();
                    break;
                case LocalType.fly:
                    _flyDetail.SortByName();
                    break;
            }
        }

        public void SortByTime()
        {
            switch (_localType)
            {
                case LocalType.local:
                    _localDetail.SortByTime();
                    break;
                case LocalType.download:
                    _downloadDetail.SortByTime();
                    break;
                case LocalType.downloaded:
                    _downloadedDetail.SortByTime();
                    break;
                case LocalType.fly:
                    _flyDetail.SortByTime();
                    break;
            }
        }

        public void SortBySize()
        {
            switch (_localType)
            {
                case LocalType.local:
                    _localDetail.SortBySize();
                    break;
                case LocalType.download:
                    _downloadDetail.SortBySize();
                    break;
                case LocalType.downloaded:
                    _downloadedDetail.SortBySize();
                    break;
                case LocalType.fly:
                    _flyDetail.SortBySize();
                    break;
            }

        }

        public void ThumbnailCallback(string path)
        {
            // Thumbnails go to the local panel whatever the current type is.
            _localDetail.ThumbnailCallback(path);
        }

        public void SetPageData(int page)
        {
            // Records the page on the top stacked view's info before forwarding it to the current
            // panel.
            ViewInfo viewInfo = App.UIMgr.GetTopStackView();
			viewInfo.SetCurrentPageIndex(page);
			Debug.Log("========" + _localType + " : " +  page);
            switch (_localType)
            {
                case LocalType.local:
                    _localDetail.SetPageData(page);
                    break;
                case LocalType.download:
                    _downloadDetail.SetPageData(page);
                    break;
                case LocalType.downloaded:
                    _downloadedDetail.SetPageData(page);
                    break;
                case LocalType.fly:
                    _flyDetail.SetPageData(page);
                    break;
            }
        }


        /// <summary>
        /// Observer callback for download progress. _updating is set before the type check, so
        /// RefreshDownloading sees that progress arrived even while another type is current. A null
        /// or empty dictionary shows the empty message. Only the first update after a switch
        /// rebuilds the rows and resets the panel to page 1. Every update then passes the
        /// dictionary to the panel so it can refresh progress.
        /// </summary>
        public void OnUpdate(System.Object progress)
        {
            _updating = true;
            if (_localType != LocalType.download)
                return;
            if (progress == null)
            {
                text.text = "当前无内容";
                return;
            }
            System.Collections.Generic.Dictionary<string, DownloadingData> downloadingData = (System.Collections.Generic.Dictionary<string, DownloadingData>)progress;
            // Returns before the cast check could help; a non-dictionary value throws at the cast.
            if (downloadingData == null || downloadingData.Count == 0)
            {
                text.text = "当前无内容";
                return;
            }
            if (_isFirstInDownloading)
            {
				_isFirstInDownloading=false;
                _downloadDetail.localDataList.Clear();
                foreach (var key in downloadingData.Keys)
                {
                    LocalData data = new LocalData();
                    // Size is shown as current/total; for example, 30 and 100 give "30/100".
                    data.size = downloadingData[downloadingData[key].res_id].current_size + "/" + downloadingData[downloadingData[key].res_id].size;
                    data.resID = downloadingData[key].res_id;
                    // For example, a progress of 45 gives "45%".
                    data.precent = downloadingData[key].download_progress + "%";
                    data.imagePath = downloadingData[key].icon_url;
                    data.name = downloadingData[key].title;
                    data.type = downloadingData[key].type;
                    data.package_name = downloadingData[key].package_name;
                    data.download_url = downloadingData[key].download_url;
                    data.downloadState = downloadingData[key].download_status;
                    _downloadDetail.localDataList.Add(data);
                }

				StartCoroutine(_downloadDetail.ResetView(1));
                StartCoroutine(_downloadDetail.ResetProgressImage());
				Debug.LogError ("_localType : " + _localType + "   _downloadDetail.localDataList : " + _downloadDetail.localDataList.Count);
            }

            // Once rows exist, clears the shared static back flag and makes the download panel
            // visible.
            if (_downloadDetail.localDataList.Count > 0 && _localType == LocalType.download)
            {
                BFLocalDetail._canBeback = false;
                this.text.text = "正在加载...";
                this._downloadDetail.gameObject.SetActive(true);
            }
            // Runs on every update, including the first one, after the rows are rebuilt.
            StartCoroutine(_downloadDetail.OnUpdate(downloadingData));
        }


        /// <summary>
        /// Hands the completed item to the download panel. When that panel's row list is empty, it
        /// stops observing progress. The argument must be a DownLoadCompletedData.
        /// </summary>
        public void OnFinish(System.Object completed)
        {
            DownLoadCompletedData downloadCompletedData = (DownLoadCompletedData)completed;
            Debug.LogError("DownloadFinish : " + downloadCompletedData.res_id);
            _downloadDetail.OnFinish(downloadCompletedData);
            if (_downloadDetail.localDataList.Count == 0)
            {
                DownloadProgressSubject.Instance.Detach(this);
            }
        }

        IEnumerator SendNotify()
        {
            yield return 0;
        }

        /// <summary>
        /// The back flag and the category bar's refresh label are reset before the type check, so a
        /// pending refresh ends even when the data is dropped. This needs
        /// MainLocalCategoryView.Instance to be set.
        /// </summary>
        void LocalVideoCallback(LocalVideoData[] localVideoDatas)
        {
			Debug.Log ("xx,MainLocalDetailsView,LocalVideoCallback");
            BFLocalDetail._canBeback = false;
            MainLocalCategoryView.Instance.RefreshBfButton.text.text = MainLocalCategoryView.RefreshState.刷新.ToString();
            if (_localType != LocalType.local)
                return;
            _localType = LocalType.local;
            if (localVideoDatas == null || localVideoDatas.Length == 0)
            {
                this.text.text = "当前无内容";
                return;
            }
            this.text.gameObject.SetActive(false);
            this._localDetail.gameObject.SetActive(true);

            // Clearing before filling makes each callback a full replacement rather than an
            // append.
            _localDetail.localDataList.Clear();
            for (int i = 0; i < localVideoDatas.Length; i++)
            {
                LocalData data = new LocalData();
                data.size = localVideoDatas[i].size;
                data.name = localVideoDatas[i].name;
                data.imagePath = localVideoDatas[i].thumbPath;
                data.length = localVideoDatas[i].length;
                data.lastModigy = localVideoDatas[i].lastModify;
                data.videoPath = localVideoDatas[i].path;
                _localDetail.localDataList.Add(data);
            }

            // InitSort receives the stored page so the list reopens where it was.
            this._localDetail.InitSort(currentPage);
        }

        /// <summary>
        /// Handles finished downloads in the same way as local files. The rows replace the list and
        /// the panel resets to currentPage.
        /// </summary>
        void LoadDownloadCallback(DownloadedData[] downloadedDatas)
        {
			Debug.Log ("xx,MainLocalDetailsView,LoadDownloadCallback");
            BFLocalDetail._canBeback = false;
            MainLocalCategoryView.Instance.RefreshBfButton.text.text = MainLocalCategoryView.RefreshState.刷新.ToString();
            if (_localType != LocalType.downloaded)
                return;
            if (downloadedDatas == null || downloadedDatas.Length == 0)
            {
                this.text.text = "当前无内容";
                return;
            }
            this.text.gameObject.SetActive(false);
            this._downloadedDetail.gameObject.SetActive(true);

            _downloadedDetail.localDataList.Clear();

            for (int i = 0; i < downloadedDatas.Length; i++)
            {
                LocalData data = new LocalData();
                data.size = downloadedDatas[i].size;
                data.name = downloadedDatas[i].title;
                data.imagePath = downloadedDatas[i].icon_url;
                data.duration = downloadedDatas[i].duration;
                data.size = downloadedDatas[i].size;
                data.type = downloadedDatas[i].type;
                data.package_name = downloadedDatas[i].package_name;
                data.videoPath = downloadedDatas[i].file_path;
                data.download_url = downloadedDatas[i].download_url;
                data.resID = downloadedDatas[i].res_id;
			data.is_panorama = downloadedDatas[i].is_panorama;
			data.video_dimension = downloadedDatas[i].video_dimension;
			data.versionCode = downloadedDatas[i].versioncode;
			data.is4k = downloadedDatas[i].is4k;
                _downloadedDetail.localDataList.Add(data);
            }
            _localType = LocalType.downloaded;

            StartCoroutine(_downloadedDetail.ResetView(currentPage));
        }

        /// <summary>
        /// Acts only while the fly type is current. It maps the exception to a message for an OK
        /// popup, sets the status text to the empty message and may rescan devices after OK. For an
        /// already-connected device or a disconnect, the status text is hidden before the popup.
        /// </summary>
        private void FlyScreenExceptionCallback(FlyScreenExceptionType flyException)
        {
			Debug.Log ("xx.mainlocaldetailview,FlyScreenExceptionCallback");
            if (_localType == LocalType.fly)
            {
                string msg = string.Empty;
                this.text.gameObject.SetActive(true);
                switch (flyException)
                {
                    case FlyScreenExceptionType.FLY_SCREEN_LOGIN_FAIL:
                        msg = "登录失败,原因未知";
                        break;
                    case FlyScreenExceptionType.FLY_SCREEN_LOGIN_PASSWORD_ERROR:
                        msg = "你访问的设备被加密了，请取消密码后再访问";
                        break;
                    case FlyScreenExceptionType.FLY_SCREEN_LOGIN_DEVICE_CONNECTED:
                        msg = "设备已被连接";
                        this.text.gameObject.SetActive(false);
                        break;
                    case FlyScreenExceptionType.FLY_SCREEN_LOGIN_METHOD_NOTSUPPORTED:
                        msg = "登录方法不支持";
                        break;
                    case FlyScreenExceptionType.FLY_SCREEN_LOGIN_VERSION_NOTMATCHED:
                        msg = "飞屏协议版本过新或过旧";
                        break;
                    case FlyScreenExceptionType.FLY_SCREEN_DEVICE_DISCONNECT:
                        msg = "设备断开连接";
                        this.text.gameObject.SetActive(false);

                        break;
                    case FlyScreenExceptionType.FLY_SCREEN_RESOURCE_FAIL:
                        msg = "设备资源获取失败";
                        break;
                    case FlyScreenExceptionType.FLY_SCREEN_RESOURCE_FAIL_NOTLOGIN:
                        msg = "因未登陆获取资源失败";
                        break;
                }

                this.text.text = "当前无内容";
                App.UIMgr.ShowConfirmationOkCancel("提示", msg, true,
                    BasePopupView.PopupView_Type.OK, string.Empty, string.Empty, (BasePopupView.CALLBACK_BUTTON btn, System.Object obj) =>
                        {
                            // On a resource failure, devices are rescanned when
                            // GetFlyScreenCurrent is false; otherwise the back flag is set to
                            // true.
                            if (flyException == FlyScreenExceptionType.FLY_SCREEN_RESOURCE_FAIL)
                            {
								Debug.Log ("xx,MainLocalDetailsView,FlyScreenExceptionCallback,FLY_SCREEN_RESOURCE_FAIL");
                                if (!Services.LocalService.GetFlyScreenCurrent())
                                {
									Debug.Log ("xx,MainLocalDetailsView,FlyScreenExceptionCallback,FLY_SCREEN_RESOURCE_FAIL,false");
                                    Services.LocalService.FreshDevices();
                                }
                                else
                                {
									Debug.Log ("xx,MainLocalDetailsView,FlyScreenExceptionCallback,FLY_SCREEN_RESOURCE_FAIL,true");
                                    BFLocalDetail._canBeback = true;
                                }
                            }
                            // An already-connected device and a disconnect both rescan devices
                            // after OK.
                            if (flyException == FlyScreenExceptionType.FLY_SCREEN_LOGIN_DEVICE_CONNECTED ||
                                flyException == FlyScreenExceptionType.FLY_SCREEN_DEVICE_DISCONNECT)
                            {
                                Services.LocalService.FreshDevices();
                            }
                            
                        });

            }
        }

        /// <summary>
        /// Each device becomes a row with a fixed image key. CurrentDeviceIP is overwritten for
        /// each row, so it ends up holding the last device's ip. The panel always resets to page 1.
        /// </summary>
        private void FlyScreenDevicesCallback(FlyScreenDevice[] flyDatas)
        {
			Debug.Log ("xx,MainLocalDetailsView,FlyScreenDevicesCallback");
            BFLocalDetail._canBeback = false;
            MainLocalCategoryView.Instance.RefreshBfButton.text.text = MainLocalCategoryView.RefreshState.刷新.ToString();
            if (_localType != LocalType.fly)
                return;
            if (flyDatas == null || flyDatas.Length == 0)
            {
                Debug.Log("xx,MainLocalDetailsView,FlyScreenDevicesCallback,NO Data");
                this.text.text = "当前无内容";
                return;
            }
            this.text.gameObject.SetActive(false);
            this._flyDetail.gameObject.SetActive(true);
            Debug.Log("xx,MainLocalDetailsView,FlyScreenDevicesCallback,here must be have datas");
            this._flyDetail.localDataList.Clear();
            for (int i = 0; i < flyDatas.Length; i++)
            {
                LocalData data = new LocalData();
                data.resID = flyDatas[i].id;
                data.name = flyDatas[i].name;
                data.ipport = flyDatas[i].ip;
                FlyScreenDeviceList.CurrentDeviceIP = data.ipport;
                data.imagePath = "FlyScreenDevicesimagePath";
                this._flyDetail.localDataList.Add(data);
            }
            this._localType = LocalType.fly;
            StartCoroutine(this._flyDetail.ResetView(1));
        }

        private void FlyScreenServerPortCallback(int webport)
        {

            Debug.Log("xx,MainLocalDetailsView,FlyScreenServerPortCallback,webport =" + webport);
            // Stores the reported web port as a string on FlyScreenDeviceList.
            FlyScreenDeviceList.CurrentDeviceport = webport.ToString();
        }

        private void FlyScreenDeviceResourceCallback(FlyScreenDeviceResource[] flyDatas)
        {
            // Lists one device's resources. The type check comes before the label reset here, and
            // an empty result sets the back flag to true.
            Debug.Log("xx,MainLocalDetailsView,FlyScreenDeviceResourceCallback"); if (_localType != LocalType.fly)
                return;
            MainLocalCategoryView.Instance.RefreshBfButton.text.text = MainLocalCategoryView.RefreshState.刷新.ToString();
            if (flyDatas == null || flyDatas.Length == 0)
            {
                this.text.text = "当前无内容";
                BFLocalDetail._canBeback = true;
                return;
            }
            this.text.gameObject.SetActive(false);
            this._flyDetail.gameObject.SetActive(true);
            this._flyDetail.localDataList.Clear();
            for (int i = 0; i < flyDatas.Length; i++)
            {
                LocalData data = new LocalData();
                data.name = flyDatas[i].name;
                // The thumbnail URL is the same device URL plus uri used for videoPath, followed
                // by a snap query and the file's md5.
                data.imagePath = Services.LocalService.GetDeviceURL() + flyDatas[i].uri + "?snap={\"mode\":\"0\"}&md5=" + flyDatas[i].md5Sum;
                data.videoPath = Services.LocalService.GetDeviceURL() + flyDatas[i].uri;
                Debug.Log("data.videoPath" + data.videoPath);
                data.is_Dir = flyDatas[i].bDir;
                data.uri = flyDatas[i].uri;

                this._flyDetail.localDataList.Add(data);
            }
            this._localType = LocalType.fly;
            StartCoroutine(this._flyDetail.ResetView(1));
        }
		public void SetPageNum(int page)
		{
			currentPage = page;
		}

		private object[] _playArgs;
		/// <summary>
		/// Keeps the play arguments for the popup callback. When GetHDAbility is false the user
		/// must confirm first; otherwise the panorama player opens at once.
		/// </summary>
		public void Show4k(System.Object[] args)
		{
			_playArgs = args;
			if (!Services.PublicService.GetHDAbility ()) 
			{
				App.UIMgr.ShowConfirmationOkCancel("提示", "你当前的手机播放高清视频可能会导致黑屏或卡顿，" +
					"是否强制开启高清播放能力!!",
					false,
					BasePopupView.PopupView_Type.OK_CANCEL,
					"确认", "取消",ConfirmHandleCallBack);
			}
			else
			{
				App.Notifier.SendNotification("OpenPanoramaVideoPlayView", _playArgs);
			}
		}

		/// <summary>
		/// Only OK goes ahead: it clears IsLock4K and then opens the player with the stored
		/// arguments. Any other button does nothing.
		/// </summary>
		private void ConfirmHandleCallBack(BasePopupView.CALLBACK_BUTTON type, System.Object obj)
		{
			switch (type)
			{
			case BasePopupView.CALLBACK_BUTTON.OK:

				Singleton<PlayViewDataController>.Instance.IsLock4K=false;
				App.Notifier.SendNotification("OpenPanoramaVideoPlayView", _playArgs);

				break; 
			}
		}
    }
}
