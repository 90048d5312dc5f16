// Stands in for the device's Java class com.velnelor.mj.unity.UnityFirewareBusiness: the headset's
// and the controller's firmware, which the program's AndroidFirewareSevice asks. No update is
// offered unless a test or the Player's `firmware` state offers one (Device.OfferFireware).
using System;
using System.Threading.Tasks;
using UnityEngine;

namespace Android
{
    /// <summary>
    /// Firmware types: 1 MCU, 2 BLE. Headset models (getPCIType): 1 GALVETIX5, 2 HZN.
    /// </summary>
    public static class UnityFirewareBusiness
    {
        private const int UploadSteps = 10;
        private static readonly TimeSpan UploadStepTime = TimeSpan.FromMilliseconds(200);

        /// <summary>
        /// The firmware type being uploaded, and the one uploaded and not yet applied; 0 none.
        /// </summary>
        private static volatile int _uploading;
        private static volatile int _uploaded;
        /// <summary>
        /// Reports the offered update (sendFirewareUpdate type, mode); with none offered there is
        /// nothing to report.
        /// </summary>
        public static void checkFirewareUpdate()
        {
            if (Device.OfferedFirewareType != 0)
            {
                Device.Report("sendFirewareUpdate", Device.OfferedFirewareType, Device.OfferedUpgradeMode);
            }
        }

        /// <summary>
        /// Whether the upload of that firmware to the headset is under way.
        /// </summary>
        public static bool getUpgradeProgress(int type)
        {
            return _uploading == type;
        }

        public static void recordFirewareVersion()
        {
            Device.Note("recordFirewareVersion MCU " + Device.MCUVersion + " BLE " + Device.BLEVersion);
        }

        /// <summary>
        /// Uploads the offered firmware to the headset, reporting the progress from 0 to 1 in
        /// tenths; the headset applies it once taken off (ApplyUploaded).
        /// </summary>
        public static void updateFireware(bool forced, int type)
        {
            Device.Note("updateFireware type " + type + " forced " + forced);
            if (type != Device.OfferedFirewareType || _uploading != 0)
            {
                return;
            }
            _uploading = type;
            Task.Run(async () =>
            {
                for (int step = 0; step <= UploadSteps; step++)
                {
                    Device.Report("sendFirewareUpdateProgress", type, step / (float)UploadSteps);
                    await Task.Delay(UploadStepTime);
                }
                _uploaded = type;
                _uploading = 0;
            });
        }

        /// <summary>
        /// The headset, taken off, applies an uploaded firmware: its version goes up, the offer
        /// ends and the result is reported.
        /// </summary>
        internal static void ApplyUploaded()
        {
            int type = _uploaded;
            if (type == 0)
            {
                return;
            }
            _uploaded = 0;
            if (type == 1)
            {
                Device.MCUVersion++;
            }
            else
            {
                Device.BLEVersion++;
            }
            Device.OfferFireware(0, 0);
            Device.Report("sendHMDUpgradeResult", true);
        }

        public static int getFirewareVersion(int type)
        {
            if (type == 1)
            {
                return Device.MCUVersion;
            }
            return type == 2 ? Device.BLEVersion : -1;
        }

        /// <summary>
        /// Name of the connected controller; empty when none.
        /// </summary>
        public static string getJoystickName()
        {
            return Device.JoystickConnected ? "Gamepad" : string.Empty;
        }

        /// <summary>
        /// True after a controller connected, until the program has reported it.
        /// </summary>
        public static bool getEnableJoystickReport()
        {
            return Device.EnableJoystickReport;
        }

        public static void setEnableJoystickReport(bool enable)
        {
            Device.EnableJoystickReport = enable;
        }

        public static int getPCIType()
        {
            return Device.PCIType;
        }
    }
}
