/*
 * Bottom toolbar view that wires each button layout's BFButton to a notification in Start, and
 * shows or hides the back button in SetBackBtnState. After a change it resizes the "Common" child
 * to fit the layouts left visible. Start guards itself with _isStart, so SetBackBtnState can call
 * it first and have _BackBtn and _rectTrans set even when it runs before Unity's Start. ViewBind
 * registers BottomViewAction, which routes notifications into this view.
 */
using UnityEngine;
using UnityEngine.UI;

namespace DorvaRo
{
    public class BottomView : BaseView
    {
        [SerializeField]
        BFButton _resetBtn;

        public GameObject _BackBtnLayout;
        public GameObject _PersonBtnLayout;
        public GameObject _SearchBtnLayoutt;
        public GameObject _SettingBtnLayout;

        GameObject _QuitView;
        HorizontalLayoutGroup _layout;
        RectTransform _rectTrans;

        BFButton _BackBtn;
        #region Unity
        /// <summary>
        /// Set on the first run of Start so the wiring happens once, whether Unity or
        /// SetBackBtnState triggers it.
        /// </summary>
        private bool _isStart;
        private void Start()
        {
            if (_isStart)
            {
                return;
            }
            _isStart = true;
            #region Common
            _BackBtn = _BackBtnLayout.GetComponentInChildren<BFButton>();
            _BackBtnLayout.GetComponentInChildren<BFButton>().onClick = () =>
            {
                // The action for this notification closes the top popup or view unless one of the
                // home tabs is showing.
                App.Notifier.SendNotification("CloseBottomBackBtn");
            };

            _PersonBtnLayout.GetComponentInChildren<BFButton>().onClick = () =>
             {
                 // ResetPage is sent before the user information view is opened, in that order.
                 App.Notifier.SendNotification("ResetPage");
                 App.Notifier.SendNotification("OpenUserInformationView");
             };

            _SearchBtnLayoutt.GetComponentInChildren<BFButton>().onClick = () =>
             {
             };

            _SettingBtnLayout.GetComponentInChildren<BFButton>().onClick = () =>
            {
                App.Notifier.SendNotification("OpenSettingView");
            };

            _layout = GetComponent<HorizontalLayoutGroup>();
            // This child's RectTransform is what SetBackBtnState resizes.
            _rectTrans = GetChildWight<RectTransform>("Common");
            #endregion
        }
        #endregion

        public override void ViewBind()
        {
            base.ViewBind();
            RegisterAction(typeof(BottomViewAction).Name);
        }

        public override void ReOpen()
        {
            base.ReOpen();

        }

        public void SetBackBtnState(bool isShow)
        {
            // Runs the one-time wiring so _BackBtn and _rectTrans are set even if this is called
            // before Unity's Start.
            Start();

            if (isShow)
            {
                if (!_BackBtnLayout.activeSelf)
                {
                    _BackBtnLayout.SetActive(true);
                }

                int count = 0;
                if (_BackBtnLayout.activeSelf)
                {
                    count++;
                }
                if (_PersonBtnLayout.activeSelf)
                {
                    count++;
                }
                if (_SearchBtnLayoutt.activeSelf)
                {
                    count++;
                }
                if (_SettingBtnLayout.activeSelf)
                {
                    count++;
                }

                // Each visible layout is 120 wide with 50 between neighbours: four visible gives
                // 4*120 + 3*50 = 630, one gives 120.
                float width = count * 120 + (count - 1) * 50;
                _rectTrans.sizeDelta = new Vector2(width, 120);
            }

            if (!isShow)
            {
                if (_BackBtnLayout.activeSelf)
                {
                    // The back button's fill is cleared and redrawn before the layout is hidden,
                    // so it starts empty when next shown.
                    _BackBtn.fillImage.fillAmount = 0f;
                    _BackBtn.fillImage.SetAllDirty();
                    _BackBtnLayout.SetActive(false);
                }

                int count = 0;
                if (_BackBtnLayout.activeSelf)
                {
                    count++;
                }
                if (_PersonBtnLayout.activeSelf)
                {
                    count++;
                }
                if (_SearchBtnLayoutt.activeSelf)
                {
                    count++;
                }
                if (_SettingBtnLayout.activeSelf)
                {
                    count++;
                }

                // Same width rule, counted after the back button is hidden: with the other three
                // visible, 3*120 + 2*50 = 460.
                float width = count * 120 + (count - 1) * 50;
                _rectTrans.sizeDelta = new Vector2(width, 120);
            }
        }
    }

}
