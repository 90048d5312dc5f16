/*
 * Settings store that converts brightness between a 0–100 percentage and the 0–255 system value.
 * It saves play brightness and skin in PlayerPrefs and holds a URL and a type that callers set.
 * InitEnvironment applies the startup state: 30 percent brightness, the current volume written
 * back, and the saved skin applied through the skin manager.
 */
using System;
using Horizon.XmlPromptSystem;
using UnityEngine;

namespace DorvaRo
{
    public class SettingDataController : BaseDataController
    {
        private const string brightness = "brightness";

        private int currentBrightness;

        private const string skin = "skin";
        private string url;
        private int type;

        public SettingDataController()
            : base()
        {
        }
        /// <summary>
        /// 当前亮度
        /// </summary>
        public int CurrentBrightness
        {
            set {
                currentBrightness = value;
            }
            get {
                return currentBrightness;
            }
        }

        //网页跳转
        public string Url
        {
            set
            {
                url = value;
            }
            get
            {
                return url;
            }
        }

        //通过通知传入值判断界面
        public int Type
        {
            set
            {
                type = value;
            }
            get
            {
                return type;
            }
        }

        //获取亮度
        public int GetBrightness()
        {
            // Converts the 0–255 system value to a percentage. For example, 128 gives 12800 / 255
            // = 50.196, which Convert.ToInt32 rounds to 50.
            return Convert.ToInt32( Services.PublicService.GetBrightnessUser() * 100 / 255f);
        }

        public void SetBrightness(int value)
        {
            // The inverse scaling. For example, 30 gives 76.5, which Convert.ToInt32 rounds to the
            // even value 76; reading it back gives 29.8, which rounds to 30.
            Services.PublicService.SetBrightnessUser(Convert.ToInt32(value * 255 / 100f));
        }

        /// <summary>
        /// 亮度的设置
        /// </summary>
        /// <returns></returns>
        public int GetPlayBrightness()
        {
            // A saved play brightness takes priority. Otherwise the current system value is
            // returned as a percentage, using the same formula as GetBrightness.
            if (PlayerPrefs.HasKey(brightness))
            {
                return PlayerPrefs.GetInt(brightness);
            }

            return Convert.ToInt32(Services.PublicService.GetBrightnessUser() * 100 / 255f);
        }

        public void SetPlayBrightness(int value)
        {
            // Stores the percentage and also applies it to the system.
            PlayerPrefs.SetInt(brightness, value);
            SetBrightness(value);
        }

        public int GetSkin()
        {
            if (PlayerPrefs.HasKey(skin))
            {
                return PlayerPrefs.GetInt(skin);
            }

            // 0 is the skin used when nothing has been saved yet.
            return 0;
        }

        public void SetSkin(int value)
        {
            // The skin is switched first and then saved.
            App.SkinMgr.ChangeSkin(value, true);
            PlayerPrefs.SetInt(skin, value);
        }

        public void InitEnvironment()
        {
            // Always a fixed 30 percent, not the saved play brightness.
            SetBrightness(30);
            Services.PublicService.SetVolumeCurrent(Services.PublicService.GetVolumeCurrent());
            SetSkin(GetSkin());
        }
    }
}
