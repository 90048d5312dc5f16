/*
 * Status bar showing the clock, network icon, battery level, signed-in user and control mode.
 * Enabling the view subscribes to battery, network, Wi-Fi and joystick events from AndroidCallback
 * and runs UpdateStatus, which reads each of these values once and starts a repeating clock
 * update. Later events refresh only the part they concern. Disabling unsubscribes and stops the
 * clock; pausing the app also stops the clock, and resuming runs UpdateStatus again. Network icons
 * and control-mode objects are chosen from inspector-set arrays by matching enum values.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
using DorvaRo;

namespace DorvaRo
{
    public class TopStatusView : BaseView
    {
        /// <summary>
        /// Icon states shown by the status bar; each value is matched against the entries of
        /// _networkStateImages.
        /// </summary>
        public enum NetworkState
        {
            None,
            SecondG,
            ThirdG,
            ForthG,
            WifiBest,
            WifiBetter,
            WifiGood,
            WifiBad,
        }

        [Serializable]
        public class NetworkImage
        {
            public NetworkState _networkState;
            public BFImage _networkImage;
        }

        /// <summary>
        /// Control modes whose objects sit in _Modes; UpdateJoystickStatus only ever activates Head
        /// or Joystick.
        /// </summary>
        public enum ModeType
        {
            Null,
            Head,
            Hand,
            Joystick,
        }

        [Serializable]
        public class Mode
        {
            public GameObject _go;
            public ModeType _type;
        }

        [SerializeField]
        BFText _timeText;
        /// <summary>
        /// The icon currently shown, kept so the next state change can hide it; it stays null until
        /// the first network update.
        /// </summary>
        BFImage _oldNetworkImage;
        [SerializeField]
        Slider _batterySlider;
        [SerializeField]
        NetworkImage[] _networkStateImages;
        [SerializeField]
        Mode[] _Modes;
        /// <summary>
        /// Replaced from the system time format in each UpdateStatus call, before the clock first
        /// ticks.
        /// </summary>
        bool _is24Hour = true;

        void OnEnable()
        {
            base.OnEnable();
            AndroidCallback.Instance.BatteryLevelCallback += OnBatteryLevelCallback;
            AndroidCallback.Instance.NetworkCallback += OnNetworkCallback;
            AndroidCallback.Instance.WifiLevelCallback += OnWifiLevelCallback;
            AndroidCallback.Instance.JoystickStatusCallback += OnJoystickStatusCallback;
            // Fills every field and starts the clock now; the handlers above only run on later
            // events.
            UpdateStatus();
        }

        void OnJoystickStatusCallback(bool connected)
        {
            UpdateJoystickStatus(connected);
        }

        void OnWifiLevelCallback(WifiLevel level)
        {
            // Passes no type, so the type is re-read from the service; the level is used only when
            // that type is Wi-Fi.
            UpdateNetworkState(null, level);
        }

        void OnNetworkCallback(NetworkType networkType)
        {
            // Passes no level, so on Wi-Fi the current level is read from the service.
            UpdateNetworkState(networkType, null);
        }

        void OnBatteryLevelCallback(int level)
        {
            // The reported level is written to the slider unchanged and clamped by the slider to
            // its own min and max.
            _batterySlider.value = level;
        }

        public void Awake()
        {
            this.DestryPortraitImageConfig();
        }

        /// <summary>
        /// Removes BFRawImageConfig from the Portrait child if present; runs in Awake and again
        /// before each user info refresh.
        /// </summary>
        private void DestryPortraitImageConfig()
        {
            GameObject userlogo = GetChild("Portrait");
            BFRawImageConfig imageConfig = userlogo.GetComponent<BFRawImageConfig>();
            if (imageConfig != null)
            {
                GameObject.Destroy(imageConfig);
            }
        }

        void OnDisable()
        {
            AndroidCallback.Instance.BatteryLevelCallback -= OnBatteryLevelCallback;
            AndroidCallback.Instance.NetworkCallback -= OnNetworkCallback;
            AndroidCallback.Instance.WifiLevelCallback -= OnWifiLevelCallback;
            AndroidCallback.Instance.JoystickStatusCallback -= OnJoystickStatusCallback;
            // Stops the repeating clock started by UpdateStatus so it does not keep running while
            // the view is disabled.
            base.CancelInvoke("UpdateTime");
        }

        // Use this for initialization
        void Start()
        {
            base.Start();
            
        }

        public override void OnOpen()
        {
            base.OnOpen();
        }

        public override void ViewBind()
        {
            base.ViewBind();
            RegisterAction(typeof(TopStatusViewAction).Name);
        }

        void UpdateTime()
        {
            DateTime time = DateTime.Now;
            // Placeholder only; both branches below overwrite it.
            string timeStr = "00:00";
            if (_is24Hour)
            {
                timeStr = time.ToString("HH:mm");
            }
            else
            {
                // Twelve-hour format without AM or PM: 14:05 shows as 02:05 here and as 14:05 in
                // the branch above.
                timeStr = time.ToString("hh:mm");
            }
            _timeText.text = timeStr;
        }

        /// <summary>
        /// A null argument means that value is read from PublicService. Wi-Fi levels other than
        /// Bad, Good and Better show as WifiBest, and any type other than Wi-Fi, None, 2G and 3G
        /// shows as ForthG.
        /// </summary>
        void UpdateNetworkState(NetworkType? type = null,WifiLevel? level=null)
        {
            if (type == null)
            {
                type = Services.PublicService.GetNetworkType();
            }
            NetworkState state;
            if (type == NetworkType.Wifi && type != null)
            {
                if (level == null)
                {
                    level = Services.PublicService.GetWifiLevelType();
                }

                if (level == WifiLevel.Bad && level != null)
                {
                    state = NetworkState.WifiBad;
                }
                else if (level == WifiLevel.Good && level != null)
                {
                    state = NetworkState.WifiGood;
                }
                else if (level == WifiLevel.Better && level != null)
                {
                    state = NetworkState.WifiBetter;
                }
                else
                {
                    state = NetworkState.WifiBest;
                }
            }
            else if (type == NetworkType.None && type != null)
            {
                state = NetworkState.None;
            }
            else if (type == NetworkType.SecondG && type != null)
            {
                state = NetworkState.SecondG;
            }
            else if (type == NetworkType.ThirdG && type != null)
            {
                state = NetworkState.ThirdG;
            }
            else
            {
                state = NetworkState.ForthG;
            }
            // Uses the first entry whose state matches. If that image is already showing, nothing
            // changes; if no entry matches, the old icon stays.
            foreach (var item in _networkStateImages)
            {
                if (item._networkState == state)
                {
                    if (_oldNetworkImage != null)
                    {
                        if (item._networkImage == _oldNetworkImage)
                        {
                            break;
                        }
                        _oldNetworkImage.gameObject.SetActive(false);
                    }
                    item._networkImage.gameObject.SetActive(true);
                    _oldNetworkImage = item._networkImage;
                    break;
                }
            }
        }

        void UpdateUserInfo()
        {
            DestryPortraitImageConfig(); // 这里爽删除设定，不然直接设定texture没用

            if(Services.UserService.CheckUserLogin())
            {
                UserAccountData userData = Services.UserService.GetUserAccountData();
                GameObject user = GetChild("User");
                SetLabel(user, "NickNameText", userData.nickName);
                GameObject portrait = GetChild("Portrait");

                // Offline, the portrait is hidden and no texture is requested.
                if (!Services.PublicService.IsNetWorkReachable())
                {
                    portrait.SetActive(false);
                }
                else
                {
                    this.AddTexture(portrait, userData.logoUrl,
                        ((Texture tex) =>
                        {

                            // The portrait is shown only when a logo URL exists and the texture
                            // loaded.
                            if (!string.IsNullOrEmpty(userData.logoUrl) && tex != null)
                            {
                                portrait.SetActive(true);
                            }
                            else
                            {
                                portrait.SetActive(false);
                            }

                        }), false, false, false);
                }
            }
            else
            {
                GameObject user = GetChild("User");
                // Logged out: a fixed label replaces the nickname and the portrait is hidden.
                SetLabel(user, "NickNameText", "未登录");
                GameObject portrait = GetChild("Portrait");
                portrait.SetActive(false);
            }
            
        }

        void UpdateBatteryLevel()
        {
            _batterySlider.value = Services.PublicService.GetBatteryLevel();
        }

        void UpdateJoystickStatus(bool status)
        {
            ModeType type;
            if (status)
            {
                type = ModeType.Joystick;
            }
            else
            {
                type = ModeType.Head;
            }
            // Activates the entry matching the mode and deactivates every other, e.g.
            // connected=true shows Joystick and hides Head and Hand.
            foreach (Mode item in _Modes)
            {
                if (item._type == type)
                {
                    item._go.SetActive(true);
                }
                else
                {
                    item._go.SetActive(false);
                }
            }
        }

        void OnApplicationPause(bool status)
        {
            if (status)
            {
                // Pausing stops the clock; resuming calls UpdateStatus, which restarts it and
                // re-reads every status value.
                base.CancelInvoke("UpdateTime");
            }
            else
            {
                UpdateStatus();
            }
        }

        void UpdateStatus()
        {
            _is24Hour = Services.PublicService.GetTimeFormat();
            // Ticks immediately, then every 60 seconds.
            base.InvokeRepeating("UpdateTime", 0, 60);
            UpdateNetworkState();
            UpdateUserInfo();
            UpdateBatteryLevel();
            UpdateJoystickStatus(Services.PublicService.GetJoystickStatus());
        }
    }
}
