/*
 * Relays download events from AndroidCallback to a shared list of observers. The first Attach
 * subscribes to the download-progress and completion events and calls
 * Services.DownloadService.GetAllDownload. When the last observer is detached, the subscriptions
 * are removed, so the next Attach subscribes and requests again. Each progress callback rebuilds
 * downloadProgressDataDic, keyed by res_id, and hands that same dictionary to every observer's
 * OnUpdate. Each completion goes to every observer's OnFinish.
 */
using System.Collections.Generic;

namespace DorvaRo
{
    public class BaseSubjectData
    {

    }

    public class BaseSubject
    {
        /// <summary>
        /// Holds each observer at most once, because Attach and Detach check Contains first.
        /// Repeated Attach or Detach calls for the same observer change nothing.
        /// </summary>
        protected List<IObserver> _observers = new List<IObserver>();

        public virtual void Attach(IObserver observer)
        {
            if (!_observers.Contains(observer)) {
                _observers.Add(observer);
            }
        }

        public virtual void Detach(IObserver observer)
        {
            if (_observers.Contains(observer)) {
                _observers.Remove(observer);
            }
        }
        
        /// <summary>
        /// Empty in the base. DownloadProgressSubject pushes updates from its callbacks instead of
        /// through this method.
        /// </summary>
        public virtual void Notify()
        {

        }
    }


    public class DownloadProgressSubject : BaseSubject
    {
        /// <summary>
        /// Public and reused. Every progress callback clears and refills this same instance, so
        /// observers should read it during OnUpdate rather than keep it.
        /// </summary>
        public Dictionary<string, DownloadingData> downloadProgressDataDic = new Dictionary<string, DownloadingData>();
        /// <summary>
        /// True while the Android callbacks are subscribed, so a second Attach does not subscribe
        /// or request again.
        /// </summary>
        private bool _isStartDownload = false;

        #region 单例
        private static DownloadProgressSubject _instance;
        /// <summary>
        /// Created lazily on first access.
        /// </summary>
        public static DownloadProgressSubject Instance {
            get {
                if (_instance == null) {
                    _instance = new DownloadProgressSubject();
                }
                return _instance;
            }
        }

        #endregion

        public override void Attach(IObserver observer)
        {
            base.Attach(observer);
            if (!_isStartDownload) {
                //添加UnityCallback
                AndroidCallback.Instance.DownloadingCallback += new System.Action<DownloadingData[]>(LoadDownloadingCallback);
                AndroidCallback.Instance.DownLoadCompletedCallback += new System.Action<DownLoadCompletedData>(DownLoadCompletedCallback);
                //开始请求下载信息
                Services.DownloadService.GetAllDownload();
                _isStartDownload = true;
            }
        }

        public override void Detach(IObserver observer)
        {
            base.Detach(observer);
            // Tears down only when the last observer leaves. Detaching one of several observers
            // keeps the subscriptions.
            if (_observers.Count == 0 && _isStartDownload) {
                //移除UnityCallback
                _isStartDownload = false;
                AndroidCallback.Instance.DownloadingCallback -= LoadDownloadingCallback;
                AndroidCallback.Instance.DownLoadCompletedCallback -= DownLoadCompletedCallback;
            }
        }

        private void LoadDownloadingCallback(DownloadingData[] downloadingDatas)
        {
            // Clearing first drops downloads that are absent from the latest array. A null array
            // leaves the dictionary empty, yet observers are still notified. When two entries
            // share a res_id, the later one wins.
            downloadProgressDataDic.Clear();
            if (downloadingDatas != null) {
                for (int i = 0; i < downloadingDatas.Length; i++) {
                    if (!downloadProgressDataDic.ContainsKey(downloadingDatas[i].res_id)) {
                        downloadProgressDataDic.Add(downloadingDatas[i].res_id, downloadingDatas[i]);
                    }
                    else {
                        downloadProgressDataDic[downloadingDatas[i].res_id] = downloadingDatas[i];
                    }
                }
            }

            for (int i = 0; i < _observers.Count; i++) {
                _observers[i].OnUpdate(downloadProgressDataDic);
            }
        }

        private void DownLoadCompletedCallback(DownLoadCompletedData data)
        {
            for (int i = 0; i < _observers.Count; i++) {
                _observers[i].OnFinish(data);
            }
        }
    }
}
