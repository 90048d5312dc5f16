/*
 * Holds playback data and settings shared by the player screens. VideoParameter describes one
 * source: its name, URL, start time, decoding, 3D layout and model shape. PlayViewDataController
 * keeps the player manager, the current VideoParameter, the 4K and first-click flags, callback
 * fields and icon and layer name constants. Its volume and cache calls go straight to the public
 * service. CacheDetailView learns the result of ClearCache from the Android clean-cache callback,
 * because this method returns nothing.
 */
using System;
using Horizon;
using UnityEngine;

namespace DorvaRo
{
    /// <summary>
    /// Plain data holder with one backing field per property and no validation. Unset fields keep
    /// their defaults: null strings, 0, and the enums' zero values.
    /// </summary>
    public class VideoParameter{
        private string _Name;
        private string _Url;
        private int _StartTime;
        private AlvoMex.BraneTroType _DecodeType;
        private Video3DType _Video3DType;
        private VideoModelType _VideoModelType;

        /// <summary>
        /// 片源名字,可能是影片名,可能是直播通道名字
        /// </summary>
        public string Name {
            set {
                _Name = value;
            }
            get {
                return _Name;
            }
        }

        /// <summary>
        /// 播放url
        /// </summary>
        public string Url {
            set {
                _Url = value;
            }
            get {
                return _Url;
            }
        }

        /// <summary>
        /// 开始播放时间
        /// </summary>
        public int StartTime {
            set {
                _StartTime = value;
            }
            get {
                return _StartTime;
            }
        }

        /// <summary>
        /// 编码方式(H264,H265)
        /// </summary>
        public AlvoMex.BraneTroType DecodeType {
            set {
                _DecodeType = value;
            }
            get {
                return _DecodeType;
            }
        }

        /// <summary>
        /// 3D格式(左右,上下....)
        /// </summary>
        public Video3DType Video3DType {
            set {
                _Video3DType = value;
            }
            get {
                return _Video3DType;
            }
        }

        /// <summary>
        /// 模型形状类型(球,柱)
        /// </summary>
        public VideoModelType VideoModelType {
            set {
                _VideoModelType = value;
            }
            get {
                return _VideoModelType;
            }
        }
    }

    public class PlayViewDataController : BaseDataController
    {
        /// <summary>
        /// Player-bar icon names, kept as mute/sound-on and play/pause pairs.
        /// </summary>
        public const string playerbar_mute = "playerbar_mute";
        public const string playerbar_soundon = "playerbar_soundon";
        public const string playerbar_play = "playerbar_play";
        public const string playerbar_pause = "playerbar_pause";

        /// <summary>
        /// Layer names for the left mask, the right mask and the default layer.
        /// </summary>
        public const string strLeftMaskLayer = "layer_left";
        public const string strRightMaskLayer = "layer_right";
        public const string defaultMaskLayer = "Default";
        public System.Action BrightnessCallback;
        public System.Action ChangeCallback;
        public System.Action StateCallback;
        public Action<PanoramaDetailMoviePageVO> PanoramaDetailMoviePageVOCallBack;
        public Action<DetailLivePageVO> DetailLivePageVO;
        /// <summary>
        /// 播放器
        /// </summary>
        private OLVideoPlayerManager _videoPlayerManager;
        /// <summary>
        /// False until set through IsClick.
        /// </summary>
        private bool isClick;
        /// <summary>
        /// 是否解锁高分辨率
        /// </summary>
        private bool isLock4K = true;

        public PlayViewDataController()
            : base(){ }
        public bool IsLock4K
        {
            get { return isLock4K; }
            set { isLock4K = value; }
        }

        /// <summary>
        /// 是否第一次点击投屏
        /// </summary>
        public bool IsClick
        {
            get { return isClick; }
            set { isClick = value; }
        }
        public OLVideoPlayerManager VideoPlayerManager
        {
            get { return _videoPlayerManager; }
            set { _videoPlayerManager = value; }
        }

        /// <summary>
        /// 视频参数
        /// </summary>
        private VideoParameter videoParameter;
        public VideoParameter VideoParameter {
            set {
                videoParameter = value;
            }
            get {
                return videoParameter;
            }
        }

        public int GetVolume()
        {
            // Reads and writes go straight to the public service; no volume is cached here.
            return Services.PublicService.GetVolumeCurrent();
        }

        public void SetVolume(int volume)
        {
            Services.PublicService.SetVolumeCurrent(volume);
        }

        public string GetCache()
        {
            // Returns the public service's size string unchanged; CacheDetailView shows it
            // directly.
            return Services.PublicService.GetApplicationCacheSize();
        }

        public void ClearCache()
        {
            Services.PublicService.CleanApplicationCache();
        }
    }
}
