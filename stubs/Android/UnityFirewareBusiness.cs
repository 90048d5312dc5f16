// Stands in for the device's Java class com.velnelor.mj.unity.UnityFirewareBusiness: the headset's
// and the controller's firmware, which the program's AndroidFirewareSevice asks. No update is
// offered unless a test offers one (Device.OfferFireware).
using UnityEngine;

namespace Android
{
    /// <summary>
    /// Firmware types: 1 MCU, 2 BLE. Headset models (getPCIType): 1 GALVETIX5, 2 HZN.
    /// </summary>
    public static class UnityFirewareBusiness
    {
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
        /// Whether an upgrade of that firmware is under way; none is started here yet.
        /// </summary>
        public static bool getUpgradeProgress(int type)
        {
            return false;
        }

        public static void recordFirewareVersion()
        {
            Device.Note("recordFirewareVersion MCU " + Device.MCUVersion + " BLE " + Device.BLEVersion);
        }

        /// <summary>
        /// Asks for the upgrade of the offered firmware (kept as a message; the upgrade itself is
        /// not carried out yet).
        /// </summary>
        public static void updateFireware(bool forced, int type)
        {
            Device.Note("updateFireware type " + type + " forced " + forced);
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
