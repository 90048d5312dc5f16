using JsonFx.Json;
using UnityEngine;

namespace Services
{
    /// <summary>
    /// 用户服务: the launcher's account and billing, asked from the device's Java class directly.
    /// </summary>
    public static class UserService
    {
        private const string JavaClassName = "com.velnelor.mj.unity.UnityUserBusiness";

        private static readonly AndroidJavaClass JavaObject = new AndroidJavaClass(JavaClassName);

        public static bool CheckUserLogin()
        {
            return JavaObject.CallStatic<bool>("checkUserLogin");
        }

        /// <summary>
        /// The signed-in account; null when nobody is signed in.
        /// </summary>
        public static UserAccountData GetUserAccountData()
        {
            string json = JavaObject.CallStatic<string>("getUserAccount");
            if (string.IsNullOrEmpty(json))
            {
                return null;
            }
            return JsonReader.Deserialize<UserAccountData>(json);
        }

        /// <summary>
        /// The answer comes back through AndroidCallback.PurchasedCallback.
        /// </summary>
        public static void CheckUserPayed(int type, string resId)
        {
            JavaObject.CallStatic("checkUserPayed", type, resId);
        }

        /// <summary>
        /// 购买; the result comes back through AndroidCallback.PurchaseResultCallback.
        /// </summary>
        /// <param name="paymentType">1:魔豆，2：魔币</param>
        public static void Pay(int type, string resId, string title, int paymentType, float count)
        {
            JavaObject.CallStatic("pay", type, resId, title, paymentType, count);
        }
    }
}
