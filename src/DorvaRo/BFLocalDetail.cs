/*
 * Shows a paged list of local, downloading, downloaded or fly entries on a fixed set of panels,
 * and wires each panel's buttons to play, pause, install, browse or delete actions. localDataList
 * holds every entry; the sort methods reorder it, and ResetView waits one frame, calls SetPageData
 * to copy the current page's slice into _currentPageList, and then posts the page count.
 * ResetItems fills panel i from row i of that slice, so the row list stays index-aligned with
 * items. Deletions and finished downloads shrink both lists and redraw the page. Android replies
 * arrive through callbacks that either unsubscribe after one reply or are deferred into Update.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;
using Horizon.Model.Res4;
using Horizon.Model;
using Horizon.Resource;
using System.IO;

namespace DorvaRo
{
    /// <summary>
    /// Which labels, icons and click handlers a panel receives depends on localType, which is read
    /// again on every redraw and inside every click handler, so changing it only takes effect after
    /// the next ResetItems.
    /// </summary>
    public class BFLocalDetail : BaseView
    {
        /// <summary>
        /// Its texture is copied into each row's ContentImage by AddRawImage before the real
        /// thumbnail loads; if it is unset, the image keeps whatever texture it had.
        /// </summary>
        public  BFRawImage       defaultTexture;
        [HideInInspector]
        public  Text             text;
        /// <summary>
        /// Any value set in the inspector is replaced by SetPageData: 5 while a back row is shown,
        /// otherwise the number of panels.
        /// </summary>
        public int               maxItemCount;
        public LocalType         localType;
		private RectTransform    _currentRect;
		/// <summary>
		/// Fixed pool of row panels; panel i displays _currentPageList[i], and click handlers
		/// recover their row with items.IndexOf(p).
		/// </summary>
		public List<BFSelectablePanel> items = new List<BFSelectablePanel>();
        /// <summary>
        /// Full, sorted entry list across all pages; deletions and finished downloads remove from
        /// it directly.
        /// </summary>
        [HideInInspector]
        public List<LocalData>   localDataList = new List<LocalData>();
        /// <summary>
        /// Slice of localDataList for the visible page, possibly preceded by the synthetic back
        /// row; it must stay index-aligned with items.
        /// </summary>
        private List<LocalData>  _currentPageList = new List<LocalData>();
        /// <summary>
        /// One-based page number; page 1 starts at entry 0.
        /// </summary>
        private int              _currentPage = 1;
        private List<RectTransform> _itemsRect = new List<RectTransform> ();
        /// <summary>
        /// Filled lazily, one entry per panel in panel order, so OnUpdate can use the same index
        /// for panels and progress bars.
        /// </summary>
        private List<BFDownloadProgressImage> _progressImages = new List<BFDownloadProgressImage>();
        /// <summary>
        /// Set by the Android thumbnail callback and consumed by Update, which then redraws
        /// matching rows on Unity's main loop; only the latest path is kept.
        /// </summary>
        private bool             _isThumbBack;
        private string           _videoPath;
        /// <summary>
        /// Static, so every instance shares it; while true, pages hold five entries after a back
        /// row at index 0.
        /// </summary>
        public static bool       _canBeback = false;
        private LocalData        btnBack;
        private GameObject       goFlyScreenResource;
        private GameObject       flyContentImage;

        /// <summary>
        /// Shared by all instances and loaded once from FlyScreenResource.prefab in
        /// OnAssetLoaded_icon_folder; until then they are null.
        /// </summary>
        public static Texture2D  icon_Devices;
        public  static Texture2D  icon_folder;
        public  static Texture2D  icon_folder_back;

		/// <summary>
		/// 1 = time, 2 = name, 3 = size; InitSort uses it to reapply the last sort after fresh data
		/// arrives.
		/// </summary>
		int _sortIndex = 1;

        /// <summary>
        /// Static flag set when fly data is refreshed or a fly file is opened; nothing in this
        /// class reads it back.
        /// </summary>
        public static bool          _forwarding = false;


        ResMgr _resMgr { get { return App.ResMgr;  } }

        /// <summary>
        /// Runs ThumbnailCallback here rather than inside the Android callback, so panel images are
        /// touched only from Unity's update loop.
        /// </summary>
        public void Update()
        {
            if(_isThumbBack)
            {
                _isThumbBack = false;
                ThumbnailCallback(_videoPath);
            }
        }

        /// <summary>
        /// Waiting one frame lets the panel objects finish any pending activation before their
        /// RectTransforms are cached and the page is rebuilt.
        /// </summary>
        public IEnumerator ResetView(int page)
        {
             yield return 0;
     
			// The RectTransform cache is built once, on the first call, and never rebuilt if items
			// changes later.
			if (_itemsRect.Count == 0) {
				int n = 0;
				for (; n < items.Count; n++) {
					RectTransform rect = items[n].GetComponent<RectTransform>();
					_itemsRect.Add(rect);
				}
			}

		    // The page count is sent from a separate coroutine, another frame later, after
		    // maxItemCount has been set here.
		    SetPageData(page);
			StartCoroutine(SendPageNotifyCor());
        }

        /// <summary>
        /// Reapplies the sort chosen by the last SortBy* call (time by default) and redraws the
        /// requested page, unlike SortBy*, which returns to page 1.
        /// </summary>
        public void InitSort(int page)
        {
            switch (_sortIndex) {
            case 1:
                SortDataByTime();
                break;
            case 2:
                SortDataByName();
                break;
            case 3:
                SortDataBySize();
                break;
            }

            StartCoroutine (ResetView (page));
        }

        /// <summary>
        /// Asks the data owner to reload local entries, passing the current page number along with
        /// the request.
        /// </summary>
        public void LocalRefresh()
        {
			
		    App.Notifier.SendNotification("LocalViewInitLocalData",_currentPage);
        }

        /// <summary>
        /// Marks forwarding and requests fresh fly data, then calls RefshAction(false) on the left
        /// view.
        /// </summary>
        public void FlyScreenRefresh()
        {
            _forwarding = true;
            App.Notifier.SendNotification ("LocalViewInitFlyData");
            MainLocalLeftView.Instance.RefshAction (false);
        }


        /// <summary>
        /// Same lazy progress-bar caching as OnUpdate; each panel needs a "Progress" child carrying
        /// BFDownloadProgressImage, or GetComponent is called on a missing child.
        /// </summary>
        public IEnumerator ResetProgressImage()
        {
            yield return 0;

            if (_progressImages.Count == 0)
            {
                int n = 0;
                for (; n < items.Count; n++)
                {
                    GameObject progress = GetChild("Progress",items[n].gameObject);
                    BFDownloadProgressImage progressImage = progress.GetComponent<BFDownloadProgressImage>();
                    _progressImages.Add(progressImage);
                }
            }
        }

		/// <summary>
		/// Each SortBy* method records its choice in _sortIndex, sorts the whole list and jumps
		/// back to page 1.
		/// </summary>
		public void SortByTime(){
			_sortIndex = 1;
			SortDataByTime ();
			StartCoroutine (ResetView (1));
		}


		public void SortByName(){
			_sortIndex = 2;
			SortDataByName ();
			StartCoroutine (ResetView (1));
		}


		public void SortBySize(){
			_sortIndex = 3;

			SortDataBySize ();
			StartCoroutine (ResetView (1));
		}

		/// <summary>
		/// Newest first: a larger lastModigy sorts earlier; equal times compare as 0, and List.Sort
		/// does not keep their previous order.
		/// </summary>
		private void SortDataByTime(){
            MainLocalCategoryView.Instance.sortByTimeBtn.SetSelectable();
			localDataList.Sort((LocalData left, LocalData right) => {

				if (left.lastModigy > right .lastModigy) {
					return -1;
				}
				else if (left.lastModigy == right.lastModigy) {
					return 0;
				}
				else
					return 1;
			});
		}

		/// <summary>
		/// Ascending by name using string.Compare, which is culture-sensitive; each comparison may
		/// call Compare twice.
		/// </summary>
		private void SortDataByName(){
            MainLocalCategoryView.Instance.sortByNameBtn.SetSelectable();
			localDataList.Sort ((LocalData left, LocalData right) => {

				if(string.Compare(left.name,right.name) > 0){
					return 1;
				}else if(string.Compare(left.name,right.name) == 0){
					return 0;
				}else
					return -1;
			});
		}

		/// <summary>
		/// Largest first by length; entries of equal length keep no guaranteed order.
		/// </summary>
		private void SortDataBySize(){
            MainLocalCategoryView.Instance.sortByLengthBtn.SetSelectable();
			localDataList.Sort((LocalData left,LocalData  right) => {
				
				if(left.length > right.length)
				{
					return -1;
				}else if(left.length == right.length)
				{
					return 0;
				}else
					return 1;
			});
		}


        /// <summary>
        /// Called with the current progress map keyed by resource id; rows of the visible page
        /// whose resID is in the map get new labels and bar fill.
        /// </summary>
        public IEnumerator OnUpdate(Dictionary<string, DownloadingData> downloadProgressList)
        {
            yield return 0;

            if (_progressImages.Count == 0)
            {
                int n = 0;
                for (; n < items.Count; n++)
                {
                    GameObject progress = GetChild("Progress",items[n].gameObject);
                    BFDownloadProgressImage progressImage = progress.GetComponent<BFDownloadProgressImage>();
                    _progressImages.Add(progressImage);
                }
            }

            int i = 0;
            for(; i< items.Count ; i++)
            {
                // Only panels that show data are updated; a row whose download left the list keeps
                // its last progress.
                if (_currentPageList.Count <= i)
                    break;
                DownloadingData progressData;
                if (!downloadProgressList.TryGetValue(_currentPageList[i].resID, out progressData))
                    continue;

                BFDownloadProgressImage progressImage = _progressImages[i];
                // download_progress is treated as a 0-100 percentage: 45 gives the label "45%" and
                // a fill of 0.45.
                int percent = progressData.download_progress;
                // Produces a label such as "120/500" from the raw current_size and size values.
                string sizeT = progressData.current_size + "/" + progressData.size;

                SetLabel(items[i].gameObject, "sizeText", percent + "%");
                SetLabel(items[i].gameObject, "currentSizeText", sizeT);
                progressImage.fillAmount = ((float)percent / 100);
                progressImage.SetAllDirty();
            }
        }

        /// <summary>
        /// Removes the finished download from both the full list and the visible page; the page
        /// removal redraws the view through DeleteItemInList.
        /// </summary>
        public void OnFinish(DownLoadCompletedData data)
        {
            for (int i = 0; i < localDataList.Count; i++)
            {
                if (localDataList[i].resID == data.res_id)
                {
                    localDataList.RemoveAt(i);
                }
            }

            // DeleteItemInList shortens _currentPageList and starts a redraw, so later indices in
            // this loop refer to the shortened list.
            for(int i = 0; i < _currentPageList.Count; i++)
            {
                if(_currentPageList[i].resID == data.res_id)
                {
                    DeleteItemInList(i);
                }
            }
        }

        /// <summary>
        /// Passing -1 keeps the current page, which is how a redraw can rebuild the same page
        /// without knowing its number.
        /// </summary>
        public void SetPageData(int page = -1)
        {
            // Re-registers the thumbnail handler on every page build, replacing any earlier
            // handler assigned to that property.
            AndroidCallback.Instance.LocalVideoThumbnailCallback = LocalVideoThumbnailCallback;

            if(page != -1)
            {
                _currentPage = page;
            }

            _currentPageList.Clear();
            // In back mode the page holds five entries plus the back row, so six panels are used.
            if (_canBeback)
            {
                maxItemCount = 5;
                _currentPageList.Add(CreateBackData());
            }
            else
            {
                maxItemCount = items.Count;
            }
            // Example without back row, 8 panels, 23 entries, page 3: min = 16, max = min(24, 23)
            // = 23, so entries 16 to 22 fill seven panels and the eighth is hidden by ResetItems.
            int max = (maxItemCount * _currentPage) >= localDataList.Count ? localDataList.Count : maxItemCount * _currentPage;
            // With back mode and page 2, min = 5 and max = 10 (if enough entries exist), so
            // entries 5 to 9 follow the back row.
            int min = maxItemCount * (_currentPage - 1);

            for (int i = min; i < max; i++)
            {
                _currentPageList.Add(localDataList[i]);
            }
            ResetItems();
        }
        #region LocalDetailView当前浏览的页数
        /// <summary>
        /// Page number stored through SetPageNumer and GetPageNumber; it is independent of
        /// _currentPage, which drives the actual paging.
        /// </summary>
        private int currentPage;
        public void SetPageNumer(int page)
        {
            this.currentPage = page;
        }
        public int GetPageNumber()
        {
            return this.currentPage;
        }
        #endregion
        /// <summary>
        /// Builds the synthetic first row of back mode; it has a display name and the string marker
        /// "true", and no path, id or size.
        /// </summary>
        private LocalData CreateBackData()
        {
            btnBack = new LocalData();
            btnBack.name = "返回上级";
            btnBack._canBeback = "true";
            return btnBack;
        }


		/// <summary>
		/// Page count is a ceiling division: 23 entries at 8 per page gives 2 + 1 = 3 pages, 16
		/// entries gives 2, and 0 entries gives 0.
		/// </summary>
		public IEnumerator SendPageNotifyCor()
		{	
            yield return 0;
            PageViewInfo info = new PageViewInfo();
			info.allPageCount = (localDataList.Count % maxItemCount == 0 ? 0 : 1) + localDataList.Count / maxItemCount;
			info.clickPageNotify = "LocalViewFlipOver";
			info.currentPage     = _currentPage;

			App.Notifier.SendNotification("InitPageViewInfo", info);
		}


        public void SetPageHideNotify()
        {
            App.Notifier.SendNotification("HidePageView");
        }

        /// <summary>
        /// Row index of the last clicked local or fly file; LocalVideoTypeCallback reads it when
        /// the asynchronous type reply arrives.
        /// </summary>
        int index;
       
        /// <summary>
        /// Handles the Android answer to GetVideoType for the row stored in index, then opens the
        /// matching player.
        /// </summary>
        void LocalVideoTypeCallback(LocalVideoType localVideoType)
        {
           
            var data = new VideoViewparam();
            data.SetReportData(string.Empty,"detail");
            data.Set3DType((int)localVideoType);
            data.SetVideoModelType((int)localVideoType);

            LocalVideoVO videoData = new LocalVideoVO(_currentPageList[index],data);
            // Type values of 8 and above open the panorama player; lower values open the ordinary
            // player, with the same parameter object in both cases.
            if ((int)localVideoType >= 8)
            {
                App.Notifier.SendNotification("OpenPanoramaVideoPlayView", videoData, data);
            }
            else
            {
                App.Notifier.SendNotification("OpenVideoPlayView", videoData, data);
            }

            // Unsubscribing here makes each click handle exactly one reply; the click handlers
            // subscribe again before the next request.
            AndroidCallback.Instance.LocalVideoTypeCallback -= LocalVideoTypeCallback;
        }


        /// <summary>
        /// The default is an empty string, not null, so a call without an argument still sends
        /// _currentFolderPath; only an explicit null sends the request without a folder.
        /// </summary>
        void FlyScreenCallback(string Path = "")
        {
            if (Path == null)
            {
                App.Notifier.SendNotification("LocalViewInitFlyData");
            }
            else
            {
                App.Notifier.SendNotification("LocalViewInitFlyData", _currentFolderPath);
            }   
        }

        /// <summary>
        /// Static, so the browsed folder is shared by all instances; it holds a folder uri or the
        /// marker "GetFlyScreenBack".
        /// </summary>
        private static string _currentFolderPath = string.Empty;
        /// <summary>
        /// Rebinds every panel from _currentPageList: panels with a row are activated, labelled and
        /// given handlers and images; the rest are deactivated.
        /// </summary>
        void ResetItems()
        {
            for (int i = 0; i < items.Count; i++)
            {
                BFSelectablePanel p = items[i];

                if (i < _currentPageList.Count)
                {
                    if (p.gameObject.activeInHierarchy == false)
                    {
                        p.gameObject.SetActive(true);
                    }

                    SetLabel(p.gameObject, "nameText", _currentPageList[i].name);
                    SetLabel(p.gameObject, "sizeText", _currentPageList[i].size);
                    // The click handlers are reassigned on each redraw, so a reused panel does not
                    // keep the handler of the row it showed before.
                    BtnLeftClickAction(i,p);

                    AddRawImage(i, p);

                    BtnRightClickAction(p);

                    if (localType == LocalType.downloaded)
                    {
                        Debug.Log("name : " + _currentPageList[i].name +"  versionCode : " + _currentPageList[i].versionCode + "  type : " + _currentPageList[i].type);

                        GameObject iconInstall = GetChild("IconInstall", p.items[0].gameObject);
                        GameObject iconLaunch = GetChild("Icon", p.items[0].gameObject);
                        GameObject installText = GetChild("InstallText", p.items[0].gameObject);

                        // Types 6 and 7 are asked for their game state; other downloaded types
                        // just show the launch icon.
                        if (_currentPageList[i].type == 6 || _currentPageList[i].type == 7)
                        {
                            GameDownloadStateType gameType = Services.DownloadService.GetGameDownloadState(_currentPageList[i].type, _currentPageList[i].name,
                                        _currentPageList[i].download_url, _currentPageList[i].package_name, int.Parse(_currentPageList[i].versionCode));

                            Debug.Log("gameType : " +gameType);

                            // Install or Unzip shows the install text in place of the launch icon;
                            // any other state shows the launch icon.
                            if (gameType == GameDownloadStateType.Install || gameType == GameDownloadStateType.Unzip)
                            {
                                (p.items[0] as BFButton).Clickable = true;
                                iconInstall.gameObject.SetActive(false);
                                installText.gameObject.SetActive(true);
                                iconLaunch.gameObject.SetActive(false);
                            }
                            else
                            {
                                iconInstall.gameObject.SetActive(false);
                                installText.gameObject.SetActive(false);
                                iconLaunch.gameObject.SetActive(true);
                                (p.items[0] as BFButton).Clickable = true;
                            }

                        }
                        else
                        {
                            if (iconInstall)
                            {
                                iconInstall.gameObject.SetActive(false);
                            }
                            if (installText)
                            {
                                installText.gameObject.SetActive(false);                           
                            }
                            if (iconLaunch)
                            {
                                iconLaunch.gameObject.SetActive(true);                                
                            }

                            (p.items[0] as BFButton).Clickable = true;
                        }
                    }
                    else if (localType == LocalType.download)
                    {
                        GameObject stopGo = GetChild("IconStop", p.gameObject);
                        GameObject startGo = GetChild("IconStart", p.gameObject);
                        // State 6 shows the start icon and state 2 the stop icon; other states
                        // leave both icons as they were, the same mapping the left-click handler
                        // writes back.
                        if (_currentPageList[i].downloadState == 6)
                        {
                            stopGo.SetActive(false);
                            startGo.SetActive(true);
                        }
                        else if (_currentPageList[i].downloadState == 2)
                        {
                            stopGo.SetActive(true);
                            startGo.SetActive(false);
                        }
                    }
                    else if (localType == LocalType.fly)
                    {
                        GameObject defaultIcon = GetChild("DefaultIcon", p.gameObject);
                        GameObject nameText = GetChild("nameText", p.gameObject);
                        nameText.GetComponent<Text>().alignment = TextAnchor.UpperLeft;

                        // The load is asynchronous; panels drawn before OnAssetLoaded_icon_folder
                        // runs receive whatever the static icon fields hold at that moment.
                        if (icon_Devices == null) 
                        {
                            _resMgr.GetAsset("FlyScreenResource.prefab",  new AssetLoadListener(this, "OnAssetLoaded_icon_folder")); 
                        }

                        // Device rows are recognised by a fixed imagePath marker, folders by
                        // is_Dir == "True", and the back row by position 0 in back mode.
                        if (_currentPageList [i].imagePath == "FlyScreenDevicesimagePath") {

                            flyContentImage = GetChild ("ContentImage", p.gameObject);
                            flyContentImage.GetComponent<BFRawImage> ().texture = icon_Devices;
                            flyContentImage.GetComponent<BFRawImage> ().SetNativeSize ();
                        }
                        else if (_currentPageList [i].is_Dir == "True") {
                            flyContentImage = GetChild ("ContentImage", p.gameObject);
                            flyContentImage.GetComponent<BFRawImage> ().texture = icon_folder;
                            flyContentImage.GetComponent<BFRawImage> ().SetNativeSize ();
                        }

                        else if (_canBeback && i == 0)
                        {
                            flyContentImage = GetChild("ContentImage", p.gameObject);
                            nameText.GetComponent<Text> ().alignment = TextAnchor.UpperCenter;   
                            flyContentImage.GetComponent<BFRawImage>().texture = icon_folder_back;
                            flyContentImage.GetComponent<BFRawImage>().SetNativeSize();
                        }
                        defaultIcon.SetActive(false);                       
                    }
                }
                else
                {
                    // Rows past the end of the page are hidden rather than cleared, so their old
                    // labels remain until they are reused.
                    if (p.gameObject.activeInHierarchy == true)
                        p.gameObject.SetActive(false);
                }
            }

        }


        /// <summary>
        /// Copies the three icons out of the loaded prefab's FlyScreenResource component into the
        /// static fields; a failed load only logs.
        /// </summary>
        private void OnAssetLoaded_icon_folder(string name, AssetRef assetRef, int error)
        {
            if (assetRef != null && assetRef.Asset != null)
            {
                goFlyScreenResource = assetRef.Asset as GameObject;

                icon_Devices = goFlyScreenResource.GetComponent<FlyScreenResource>().icon_device;
                icon_folder_back = goFlyScreenResource.GetComponent<FlyScreenResource>().icon_folder_back;
                icon_folder = goFlyScreenResource.GetComponent<FlyScreenResource>().icon_folder;

            }
            else
            {
                Debug.Log("Asset Is Null");
            }
        }

        /// <summary>
        /// Installs the panel's main-button handler for the current localType; the handler reads
        /// row data when clicked, not when installed.
        /// </summary>
        void BtnLeftClickAction(int i, BFSelectablePanel p)
        {
            if (localType == LocalType.download)
            {
                SetLabel(items[i].gameObject,"currentSizeText",_currentPageList[i].precent);

                p.items[0].onClick = () =>
                    {
                        // j is looked up again at click time, while the captured i is the row
                        // index from the redraw that installed the handler; both index
                        // _currentPageList.
                        int j = items.IndexOf(p);
                        DownloadData data = new DownloadData();
                        data.download_url = _currentPageList[j].videoPath;
                        data.duration = _currentPageList[j].duration;
                        data.icon_url = _currentPageList[j].imagePath;
                        data.title = _currentPageList[j].name;
                        data.res_id = _currentPageList[j].resID;
                        data.size = _currentPageList[j].size;
                        data.type = _currentPageList[j].type;
                        // This assignment replaces the videoPath written a few lines above, so the
                        // request carries the entry's download_url.
                        data.download_url = _currentPageList[j].download_url;
                        data.package_name = _currentPageList[j].package_name;
                        data.versioncode = _currentPageList[j].versionCode;
                        GameObject stopGo = GetChild("IconStop", p.gameObject);
                        GameObject startGo = GetChild("IconStart", p.gameObject);
                        // A downloading row (state 2) is paused and marked 6; any other state is
                        // started and marked 2, and the icons are flipped to match without a
                        // redraw.
                        if (_currentPageList[j].downloadState == 2)
                        {
                            Services.DownloadService.PauseDownload(data);
                            stopGo.SetActive(false);
                            startGo.SetActive(true);
                            _currentPageList[i].downloadState = 6;
                        }
                        else
                        {
                            Services.DownloadService.StartDownload(data);
                            stopGo.SetActive(true);
                            startGo.SetActive(false);
                            _currentPageList[i].downloadState = 2;
                        }
                    };
            }
            else if (localType == LocalType.local)
            {                
                    p.items[0].onClick = () =>
                    {
                        int j = items.IndexOf(p);
                        index = j;

                        // This subscription is removed inside LocalVideoTypeCallback after one
                        // reply, so each click handles a single video-type answer. A click before
                        // that reply does not subscribe a second time.
                        AndroidCallback.Instance.LocalVideoTypeCallback -= LocalVideoTypeCallback;
                        AndroidCallback.Instance.LocalVideoTypeCallback += LocalVideoTypeCallback;
                        Services.LocalService.GetVideoType(_currentPageList[j].videoPath);
                    };
            }
            else if (localType == LocalType.fly)
            {
                p.items[0].onClick = () =>
                    {
                        int j = items.IndexOf(p);
                        index = j;

                        // Device rows enter back mode, record the device address and request that
                        // device's resources.
                        if (_currentPageList [i].imagePath == "FlyScreenDevicesimagePath") 
                        {
                            _canBeback = true;
                            FlyScreenDeviceList.CurrentDeviceIP = _currentPageList[i].ipport;
                            Services.LocalService.GetDeviceResources (_currentPageList[i].resID);

                        }

                        else if (_currentPageList [i].is_Dir == "True") {
                            _canBeback = true;
                            // Entering a folder stores its uri; FlyScreenCallback() with its empty
                            // default then requests that folder's contents.
                            _currentFolderPath = _currentPageList [i].uri;                          

                            FlyScreenCallback ();
                        }

                        else if (_canBeback && i == 0) {
                            _canBeback = true;
                            // The back row sends the marker "GetFlyScreenBack" as the folder path
                            // instead of a real uri.
                            _currentFolderPath = "GetFlyScreenBack";
                            FlyScreenCallback (_currentFolderPath);
                        } 

                        else 
                        {
							_forwarding = true;

                            // Playing a fly file needs Wi-Fi; on any other network type only a
                            // notice with an empty callback is shown.
                            if (Services.PublicService.GetNetworkType() != NetworkType.Wifi) {
                                App.UIMgr.ShowConfirmationOkCancel ("提示", "网络已断开", true, BasePopupView.PopupView_Type.OK, string.Empty, string.Empty, (BasePopupView.CALLBACK_BUTTON btn, object obj) => {

                                });
                                return;
                            } else {
                                AndroidCallback.Instance.LocalVideoTypeCallback -= LocalVideoTypeCallback;
                                AndroidCallback.Instance.LocalVideoTypeCallback += LocalVideoTypeCallback;
                                Services.LocalService.GetVideoType (_currentPageList[j].videoPath);
                            }
                        }
                    };


            }
            else if (localType == LocalType.downloaded)
            {
                p.items[0].onClick = () =>
                    {
                        int j = items.IndexOf(p);
                        // Games (types 6 and 7) open either the install prompt or the installed
                        // app; type 3 opens the picture viewer; every other type opens the
                        // panorama video player.
                        if (_currentPageList[j].type == 6 || _currentPageList[j].type == 7)
                        {
                           GameDownloadStateType gameType = Services.DownloadService.GetGameDownloadState(_currentPageList[i].type,_currentPageList[i].name,
                                        _currentPageList[i].download_url,_currentPageList[i].package_name,int.Parse(_currentPageList[i].versionCode));

                            if (gameType == GameDownloadStateType.Install || gameType == GameDownloadStateType.Unzip)
                            {
                                // 游戏未安装      
                                App.Notifier.SendNotification("OpenInstallConfirmView",_currentPageList[i].resID,_currentPageList[i].type,_currentPageList[i].name);

                            }
                            else
                            {
                                // 游戏已安装，启动应用
                                App.Notifier.SendNotification("StartApp", _currentPageList[j].package_name);
                            }

                        }
                        else if (_currentPageList[j].type == 3)
                        {
                            // The viewer receives the remote url inside the page data plus the
                            // local url resolved by the download service.
                            PanoramaRoamDetailPageData panoramaRoamDetailPageData = new PanoramaRoamDetailPageData()
                            { download_url = _currentPageList[j].download_url };
                            App.Notifier.SendNotification("PicturePlayView",
                                                      new object[] { new object[] { "PicturePlayView_Roaming",
                                                      panoramaRoamDetailPageData,
                                                      Services.DownloadService.GetDownloadedDataURL(_currentPageList[j].type, _currentPageList[j].resID, _currentPageList[j].name, _currentPageList[j].download_url) } });
                        }
                        else
                        {

                            var data = new VideoViewparam();
                            data.SetReportData(string.Empty,"detail");
                            LocalVideoVO localVO = new LocalVideoVO(_currentPageList[j],data);
                            App.Notifier.SendNotification("OpenPanoramaVideoPlayView", localVO,null,0);
                        }
                    };
            }

        }
       
        /// <summary>
        /// Installs the delete handler on the panel's second button; fly rows get none, so their
        /// second button keeps whatever handler it had.
        /// </summary>
        void BtnRightClickAction(BFSelectablePanel p)
        {
            if (localType == LocalType.fly)
            {
                return;
            }

            // The row is resolved only after the user confirms, so the index reflects the list at
            // that moment.
            p.items[1].onClick = () =>
            {
                string contentText = "   是否要删除该文件？";
                if (localType == LocalType.download)
                {
                    contentText = "   是否要取消下载该文件？";
                }
                App.UIMgr.ShowConfirmationOkCancel("提示",
                    contentText,
                    false,
                    BasePopupView.PopupView_Type.OK_CANCEL, string.Empty, string.Empty,
                    (BasePopupView.CALLBACK_BUTTON type, object obj) =>
                    {
                        if (type == BasePopupView.CALLBACK_BUTTON.OK)
                        {
                            int j = items.IndexOf(p);

                            // Local files are deleted from disk; downloads and downloaded items
                            // are removed through the download service instead.
                            if (localType == LocalType.local)
                            {                              
                                bool success = Services.LocalService.DeleteFile(_currentPageList[j].videoPath);
                                // On a failed delete the entry stays in both lists and the page is
                                // not redrawn.
                                if (!success)
                                {
                                    StartCoroutine(DeleteFailedCor());
                                    return;
                                }
                            }
                            else if (localType == LocalType.download || localType == LocalType.downloaded)
                            {
                               
                                DownloadData data = new DownloadData();
                                data.download_url = _currentPageList[j].videoPath;
                                data.duration = _currentPageList[j].duration;
                                data.icon_url = _currentPageList[j].imagePath;
                                data.title = _currentPageList[j].name;
                                data.res_id = _currentPageList[j].resID;
                                data.size = _currentPageList[j].size;
                                data.type = _currentPageList[j].type;
                                data.download_url = _currentPageList[j].download_url;
                                data.package_name = _currentPageList[j].package_name;
                                Debug.Log("DeleteDownload : " + data.res_id + "  data.title : " + data.title + "  data.download_url : " + data.download_url);
                                Services.DownloadService.DeleteDownload(data);
                                Debug.Log("DeleteDownload finish");
                            }

                            // Removes the entry from the full list and from the page;
                            // DeleteItemInList then redraws or steps back a page.
                            localDataList.Remove(_currentPageList[j]);
                            DeleteItemInList(j);

                        }
                        else
                        {
                            // Cancelling redraws the current page unchanged.
                            StartCoroutine(ResetView(_currentPage));
                        }
                    }
                );
            };
        }

        /// <summary>
        /// Sends the install prompt for the panel's row, and only when the view shows downloaded
        /// items.
        /// </summary>
        void InstallBtnClick(BFSelectablePanel p)
        {
            if (localType != LocalType.downloaded)
            {
                return;
            }
            int j = items.IndexOf(p);
            App.Notifier.SendNotification("OpenInstallConfirmView", _currentPageList[j].resID, _currentPageList[j].type, _currentPageList[j].name);            
        }

        /// <summary>
        /// Waiting a frame opens the failure message after the confirmation callback has returned.
        /// </summary>
        private IEnumerator DeleteFailedCor()
        {
            yield return 0;
            App.UIMgr.ShowConfirmationOkCancel("提示", "无法删除，请到文件夹中删除。", false, BasePopupView.PopupView_Type.OK, string.Empty, string.Empty, null);
        }

        /// <summary>
        /// Decides which page to redraw after one visible row is removed.
        /// </summary>
        void DeleteItemInList(int indexItem)
        {
            _currentPageList.RemoveAt(indexItem);
            // The page is kept if it still has rows, or if nothing is left to show at all.
            if (_currentPageList.Count > 0 || localDataList.Count == 0)
            {
                StartCoroutine(ResetView(_currentPage));
            }
            else if (localDataList.Count > 0)
            {
                // An emptied page with data still left moves back one: deleting the only row of
                // page 3 with 16 entries left redraws page 2.
                _currentPage =  _currentPage - 1;
                StartCoroutine(ResetView(_currentPage));
            }
        }

        /// <summary>
        /// Reloads the image of every visible row whose videoPath matches the reported path.
        /// </summary>
        public void ThumbnailCallback(string path)
        {
            for (int i = 0; i < _currentPageList.Count; i++)
            {
                if (_currentPageList[i].videoPath == path)
                {
                    BFSelectablePanel p = items[i];
                    AddRawImage(i, p);
                }
            }
        }

        /// <summary>
        /// Only records the path; Update picks it up on the next frame.
        /// </summary>
        void LocalVideoThumbnailCallback(string path)
        {
            _isThumbBack = true;
            _videoPath = path;
        }

        /// <summary>
        /// Forwards a thumbnail path as the "ThumbnailCallback" notification one frame later.
        /// </summary>
        IEnumerator LocalVideoThumbnailCallbackCor(string path)
        {
            yield return 0;
            App.Notifier.SendNotification("ThumbnailCallback", path);
        }

        /// <summary>
        /// Shows a dimmed placeholder on the row, then loads the real thumbnail from a local file
        /// or an http url and restores full opacity once a texture arrives.
        /// </summary>
        void AddRawImage(int i,BFSelectablePanel p)
        {
            if (_currentPageList == null)
            {
                Debug.Log("_currentPageList is null !");
                return;
            }
        
            if (i >= _currentPageList.Count)
            {
                Debug.Log("list range exception");
                return;
            }

            if (_currentPageList[i] == null)
            {
                Debug.Log("_currentPageList [i] is null !");
                return;
            }

            if (p == null)
            {
                Debug.Log("P(BFSelectablePanel) is null !");
                return;
            }

            // Back rows, folders and the back-marker path show fixed icons in fly mode, so no
            // thumbnail is loaded for them.
            if (localType == LocalType.fly)
            {
                if (_canBeback && i == 0)
                {
                    return;
                }
                if (_currentPageList[i].is_Dir == "True")
                {
                    return;
                }
                if (_currentPageList[i].videoPath == "GetFlyScreenBack")
                {
                    return;
                }
            }


            if (text != null)
            {
                text.gameObject.SetActive(false);
            }
            GameObject icon = GetChild("DefaultIcon", p.gameObject);
            if (icon == null)
            {
                Debug.Log("in AddRawImage() icon = null");
                return;
            }
            string localPath = _currentPageList[i].imagePath;
            if (localPath == null)
            {
                Debug.Log("_currentPageList[i].imagePath is null");
                localPath = string.Empty;
            }
            else if(_currentPageList[i].imagePath.StartsWith("file"))
            {
                localPath = _currentPageList[i].imagePath.Substring(7);
            }

            GameObject defaultIcon = GetChild("ContentImage",p.gameObject);
            if(defaultIcon == null)
            {
                Debug.Log("in AddRawImage() defaultIcon = null");
                return;
            }
            BFRawImage rI = defaultIcon.GetComponent<BFRawImage>();
            if(rI == null)
            {
                Debug.Log("in AddRawImage() rI = null");
                return;
            }
            // The placeholder texture is applied before loading, so the row does not show the
            // previous row's image while the new one loads.
            if(defaultTexture != null)
            {
                rI.texture = defaultTexture.texture;
            }
            var icon_rawImage = this.GetChildWight<RawImage>("ContentImage", p.gameObject);
            // Alpha 0.4 dims the placeholder; the callbacks raise it to 1 and hide DefaultIcon
            // only when a non-null texture arrives.
            icon_rawImage.color = new Color(1, 1, 1, 0.4f);
            icon.SetActive(true);
            var name = this.GetChildWight<Text>("nameText", p.gameObject).text;
            Debug.Log("jd->BFLocalDetail.AddRawImage:" + name + ":" + icon_rawImage.color.a);
            // Local files are tried first; a missing file falls through to the network branch.
            if (File.Exists(localPath))
            {
                AddTexture("ContentImage", p.gameObject, _currentPageList[i].imagePath,
                    (Texture pTexture) =>
                    {

                        if (pTexture != null)
                        {
                            icon_rawImage.color = new Color(1, 1, 1, 1);
                            icon.SetActive(false);
                        }

                        Debug.Log("jd->BFLocalDetail.AddRawImage0:" + name + ":" + icon_rawImage.color.a);
                    });
            }
            else if (localPath.StartsWith("http:") && Services.PublicService.IsNetWorkReachable())
            {
                // Only urls starting with "http:" are fetched, and only while the network is
                // reachable; otherwise the dimmed placeholder stays.
                AddTexture("ContentImage", p.gameObject, _currentPageList[i].imagePath,
                    (Texture pTexture) =>
                    {

                        if (pTexture != null)
                        {
                            icon_rawImage.color = new Color(1, 1, 1, 1);
                            icon.SetActive(false);
                        }

                        Debug.Log("jd->BFLocalDetail.AddRawImage1:" + name + ":" + icon_rawImage.color.a);

                    }, false);
            }
        }
    }
}
