/*
 * Lazily created singleton that sends every brinezo request to Java. The constructor fetches the
 * Unity player's current activity once. Each method then calls a named Java method on that
 * activity, passing its arguments in a fixed order. Because AndroidJavaObject.Call looks up a
 * method by name and argument types, the activity needs a matching signature for each call.
 * setListener sends only the listener's GameObject name. A null listener, RoleInfo or PayInfo is
 * logged and the call is dropped.
 */
using UnityEngine;

namespace brinezo {
    public class VelbeLiaUnitySupportAndroid 
    {
        /// <summary>
        /// The current activity, captured once in the constructor and shared by every request
        /// method.
        /// </summary>
        private AndroidJavaObject jo;
        private static VelbeLiaUnitySupportAndroid instance;

        /// <summary>
        /// Private: only getInstance creates it, on the first brinezo call, because BrineZoImp
        /// forwards every method here.
        /// </summary>
        private VelbeLiaUnitySupportAndroid() {
            AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
            jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
        }

        public static VelbeLiaUnitySupportAndroid getInstance() {
            if (instance == null) {
                instance = new VelbeLiaUnitySupportAndroid();
            }
            return instance;
        }

        public void setListener(BrineZoListener listener) {     
            if (listener == null) {
                  Debug.LogError("set BrineZoListener error, listener is null");
                  return;
            }
            // Only the name crosses to Java, so renaming the GameObject later is not sent again
            // unless setListener runs again.
            string unityGameObjectName = listener.gameObject.name;

            // Without an activity the name cannot be registered; the call logs and returns,
            // leaving Java unaware of any listener.
            if (jo == null) {
                Debug.LogError("set BrineZoListener error, current activity is null");
                return;
            }

            jo.Call("setUnityGameObjectName", unityGameObjectName);
        }

        /// <summary>
        /// init sdk
        /// </summary>
        public void init() {
            jo.Call("requestSdkInit");
        }

        /// <summary>
        /// login sdk
        /// </summary>
        public void login()
        {
            jo.Call("requestSdkLogin");
        }

        /// <summary>
        /// logout sdk
        /// </summary>
        public void logout()
        {
            jo.Call("requestSdkLogout");
        }

        /// <summary>
        /// submit role info
        /// </summary>
        public void submitRoleInfo(RoleInfo roleInfo)
        {
            if (roleInfo == null) {
                Debug.LogError("call submitRoleInfo error, roleInfo is null");
                return;
            }
            // Eleven strings in this exact order; reordering or adding fields here must match the
            // Java method's parameters.
            jo.Call("requestSdkSubmitRoleInfo", roleInfo.scene, roleInfo.roleId, roleInfo.roleName, roleInfo.roleLevel, roleInfo.serverId, roleInfo.serverName, roleInfo.vipLevel, roleInfo.power, roleInfo.createTime, roleInfo.balance, roleInfo.currency);
        }

        /// <summary>
        /// sdk pay
        /// </summary>
        public void pay(PayInfo payInfo)
        {
            if (payInfo == null) {
                Debug.LogError("call pay error, payInfo is null");
                return;
            }
            // Fifteen strings in this exact order, ending with power, balance and currency, to
            // match the Java method's parameters.
            jo.Call("requestSdkPay", payInfo.productId, payInfo.orderId, payInfo.channel, payInfo.extraInfo, payInfo.productName, payInfo.productDesc, payInfo.roleId, payInfo.roleName, payInfo.roleLevel, payInfo.serverId, payInfo.serverName, payInfo.vipLevel, payInfo.power, payInfo.balance, payInfo.currency);
        }

        /// <summary>
        /// open user center
        /// </summary>
        public void openUserCenter()
        {
            jo.Call("requestSdkUserCenter");
        }

        /// <summary>
        /// play reward ad
        /// </summary>
        public void playRewardedAd(string placementId)
        {
            jo.Call("requestSdkRewardAd", placementId);
        }

        /// <summary>
        /// play interstitial ad
        /// </summary>
        public void playInsterstitialAd(string placementId)
        {
            jo.Call("requestSdkInterstitialAd", placementId);
        }

        /// <summary>
        /// upload game archives file
        /// </summary>
        public void uploadArchivesFile(string filePath, string fileName)
        {
            jo.Call("requestSdkUploadArchivesFile", filePath, fileName);
        }

        /// <summary>
        /// download game archives file
        /// </summary>
        public void downloadArchivesFile(bool needDownload, string filePath)
        {
            // The bool goes first, as a Java boolean, followed by the path string, so the Java
            // signature must take them in that order.
            jo.Call("requestSdkDownloadArchivesFile", needDownload, filePath);
        }

        /// <summary>
        /// close right age floatView
        /// </summary>
        public void closeRightAgeFloatView()
        {
            jo.Call("requestSdkCloseRightAgeFloatView");
        }

        /// <summary>
        /// set account change enable
        /// </summary>
        public void setAccountChangeClose(bool isClose)
        {
            // The Java method name differs from the C# name, so renames on either side must be
            // made together.
            jo.Call("requestSdkCloseAccountChange", isClose);
        }

        /// <summary>
        /// submit game progress point
        /// </summary>
        public void submitGameProgressPoint(string point, string extra)
        {
            jo.Call("requestSdkGameProgressPoint", point, extra);
        }
    }
}
