/*
 * Brightness slider built from child BFButtons whose text is a number. FreshBrightness fills each
 * button whose number is at or below the given brightness and empties the rest. It then shows the
 * level rounded down to tens and writes it to the system through SettingDataController. It runs on
 * load and on each enable with the current system brightness, and LightControllerItem calls it
 * with a clicked button's number.
 */
using System;
using System.Collections.Generic;
using Horizon;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace DorvaRo
{
    /// <summary>
    /// 亮度滑块
    /// </summary>
    public class LightController : BaseItemView
    {
        private SettingDataController _settingDataController;
        private List<BFButton> _lightList;
        [SerializeField]
        private Text _text;
        protected override void OnLoad()
        {
            _settingDataController = Singleton<SettingDataController>.Instance;
            FreshBrightness(_settingDataController.GetBrightness());
        }

        protected override void OnLEnable()
        {
            base.OnLEnable();
            _settingDataController = Singleton<SettingDataController>.Instance;
            FreshBrightness(_settingDataController.GetBrightness());
        }

        public void FreshBrightness(int brightness)
        {
            _lightList = new List<BFButton>(transform.GetComponentsInChildren<BFButton>());
            for (int i = 0; i < _lightList.Count; i++)
            {
                // Each button's child Text must hold an integer, because Convert.ToInt32 throws on
                // non-numeric text. With brightness 45, the buttons labelled 10 to 40 fill and
                // those from 50 up stay empty.
                if (Convert.ToInt32(_lightList[i].GetComponentInChildren<Text>().text) <= brightness)
                {
                    _lightList[i].isfillFullAfterExit = true;
                    _lightList[i].fillImage.fillAmount = 1f;
                    _lightList[i].fillImage.GetComponent<BFImageConfig>().fillAmout = 1f;
                    _lightList[i].FreshFillImage();
                }
                else
                {
                    _lightList[i].isfillFullAfterExit = false;
                    _lightList[i].fillImage.fillAmount = 0f;
                    _lightList[i].fillImage.GetComponent<BFImageConfig>().fillAmout = 0;
                    _lightList[i].FreshFillImage();
                }
            }
            if (_text)
            {
                // Integer division rounds down, so 47 / 10 * 10 gives 40.
                _text.text = (brightness / 10 * 10).ToString();
            }
            _settingDataController.SetBrightness(brightness);
        }
    }
}
