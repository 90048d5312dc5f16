/*
 * Fills the about screen on open: VersionText gets the headset firmware versions from the firmware
 * service, and ChannelText gets the APK version code and channel code. When selectablePanel loses
 * focus to a node outside this view's selectable panels, the view sends FreshFocus. On close it
 * sends CloseAboutDetailViewOther, sends FreshFocus only if AboutDetailViewAction flagged the
 * close as coming from a button, and then turns the graphics bright.
 */
using System;
using System.Linq;
using Horizon;
using UnityEngine;

namespace DorvaRo
{
    public class AboutDetailView : BaseView
    {
        /// <summary>
        /// 本手势管理器
        /// </summary>
        [SerializeField]
        private BFSelectablePanel selectablePanel;

        /// <summary>
        /// Collected once in Awake from this object and its children. Focus that moves between any
        /// of these panels is not treated as leaving the view.
        /// </summary>
        private BFSelectablePanel[] bfSelectablePanel;

        /// <summary>
        /// AboutDetailViewAction sets this just before it closes the popup. OnClose reads it and
        /// resets it to false, so later closes start unflagged.
        /// </summary>
        private bool _isFromButton;

        private void Awake()
        {
            bfSelectablePanel = gameObject.GetComponentsInChildren<BFSelectablePanel>();
            selectablePanel.lostFocus = new System.Action(() =>
            {
                if (CenterCross.Instance.CurrentNode == null)
                { 
                    return;
                }

                // Panels are matched by GameObject name rather than by reference, so a node that
                // shares a name with one of these panels also counts as inside.
                if(bfSelectablePanel.Any(p => p.name == CenterCross.Instance.CurrentNode.name))
                {
                    return;
                }

                App.Notifier.SendNotification("FreshFocus");
            });
        }

        public override void ViewBind()
        {
            base.ViewBind();
            RegisterAction(typeof(AboutDetailViewAction).Name);
        }

        public override void OnOpen()
        {
            SetVersionText();
            SetChannelText();
            base.OnOpen();
        }

        private void SetVersionText()
        {
            // With no connection the label is cleared and the firmware service is never queried.
            if (!Services.PublicService.GetGALVETIX5Connect())
            {
                SetLabel(gameObject, "VersionText", string.Empty, -1);
                return;
            }

            int mcu = -1;
            int ble = -1;
            string versionFormat = string.Empty;
            // GALVETIX5 shows MCU and BLE versions, HZN shows only MCU, and any other type leaves
            // the label empty.
            switch (Services.FirewareService.GetPCIType())
            {
                case PCIType.GALVETIX5:
                    mcu = Services.FirewareService.GetFirewareVersion(FirewareType.MCU);
                    ble = Services.FirewareService.GetFirewareVersion(FirewareType.BLE);
                    versionFormat = "头戴设备固件版本：MCU（{0:D}）BLE（{1:D}）";
                    SetLabel(gameObject, "VersionText", string.Format(versionFormat, mcu, ble), -1);
                    break;

                case PCIType.HZN:
                    mcu = Services.FirewareService.GetFirewareVersion(FirewareType.MCU);
                    versionFormat = "头戴设备固件版本：MCU（{0:D}）";
                    SetLabel(gameObject, "VersionText", string.Format(versionFormat, mcu), -1);
                    break;

                default:
                    SetLabel(gameObject, "VersionText", string.Empty, -1);
                    break;
            }
        }

        private void SetChannelText()
        {
            // With version code 12 and channel code abc, the label reads 12(abc).
            string str = Services.PublicService.GetAPKVersionCode() + "(" + Services.PublicService.GetChannelCode() + ")";
            SetLabel(gameObject, "ChannelText", str, -1);
        }

        public override void OnClose()
        {
            base.OnClose();
            App.Notifier.SendNotification("CloseAboutDetailViewOther");
            // The extra FreshFocus goes out only for a flagged close. The flag is cleared here so
            // closes from other paths do not repeat it.
            if (_isFromButton)
            {
                App.Notifier.SendNotification("FreshFocus");
                SetIsFromButton(false);
            }

            GraphicController.instance.TurnBright();
        }

        public void SetIsFromButton(bool isFromButton)
        {
            _isFromButton = isFromButton;
        }
    }
}
