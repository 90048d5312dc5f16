// Stands in for the device's Java class com.velnelor.mj.unity.UnityUserBusiness: the launcher's
// account and billing, which the program's Services.UserService asks. Not signed in and nothing
// bought unless a test signs a user in (Device.SignIn) or marks a purchase (Device.SetPurchased).
using UnityEngine;

namespace Android
{
    /// <summary>
    /// Purchase states as the device reports them: sendIfPayed 0 not bought, 1 bought, 2 failed;
    /// sendPayStatus 0 succeeded, 1 not enough magic beans, 2 not enough magic tokens, 3 already
    /// bought, 4 failed.
    /// </summary>
    public static class UnityUserBusiness
    {
        public static bool checkUserLogin()
        {
            return Device.Account != null;
        }

        /// <summary>
        /// The signed-in account as JSON; null when nobody is signed in.
        /// </summary>
        public static string getUserAccount()
        {
            return Device.Account;
        }

        /// <summary>
        /// Reports whether the signed-in user bought the resource.
        /// </summary>
        public static void checkUserPayed(int type, string resId)
        {
            int status;
            if (Device.Account == null)
            {
                status = 2;
            }
            else
            {
                status = Device.Purchased.Contains(resId) ? 1 : 0;
            }
            Device.Report("sendIfPayed", status);
        }

        /// <summary>
        /// Buys a resource with magic beans (payment type 1) or magic tokens (2) and reports the
        /// result.
        /// </summary>
        public static void pay(int type, string resId, string title, int paymentType, float count)
        {
            int status;
            if (Device.Account == null || (paymentType != 1 && paymentType != 2) || count < 0f)
            {
                status = 4;
            }
            else if (Device.Purchased.Contains(resId))
            {
                status = 3;
            }
            else if (paymentType == 1 && Device.MagicBeans < count)
            {
                status = 1;
            }
            else if (paymentType == 2 && Device.MagicTokens < count)
            {
                status = 2;
            }
            else
            {
                if (paymentType == 1)
                {
                    Device.MagicBeans -= count;
                }
                else
                {
                    Device.MagicTokens -= count;
                }
                Device.Purchased.Add(resId);
                status = 0;
            }
            Device.Note("pay " + resId + " (" + title + ") type " + paymentType + " count " + count + ": " + status);
            Device.Report("sendPayStatus", status);
        }
    }
}
