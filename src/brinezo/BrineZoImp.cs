using UnityEngine;

namespace brinezo
{
    /// <summary>
    /// Second forwarding layer with no platform switch, so every call ends in the Android bridge.
    /// Arguments pass through unchanged.
    /// </summary>
    public class BrineZoImp
    {
        private static BrineZoImp _instance;
        /// <summary>
        /// Created on the first call. Every later call returns the same instance.
        /// </summary>
        public static BrineZoImp getInstance()
        {
            if (_instance == null)
            {
                _instance = new BrineZoImp();
            }
            return _instance;
        }

        /// <summary>
        /// The listener is not stored here. The bridge extracts its GameObject name.
        /// </summary>
        public void setListener(BrineZoListener listener)
        {
            VelbeLiaUnitySupportAndroid.getInstance().setListener(listener);
        }

        /// <summary>
        /// init sdk
        /// </summary>
        public void init()
        {
            VelbeLiaUnitySupportAndroid.getInstance().init();
        }

        /// <summary>
        /// login sdk
        /// </summary>
        public void login()
        {
            VelbeLiaUnitySupportAndroid.getInstance().login();
        }

        /// <summary>
        /// logout sdk
        /// </summary>
        public void logout()
        {
            VelbeLiaUnitySupportAndroid.getInstance().logout();
        }

        /// <summary>
        /// submit role info
        /// </summary>
        public void submitRoleInfo(RoleInfo roleInfo)
        {
            // No null check here. The bridge logs an error and drops the call when roleInfo is
            // null.
            VelbeLiaUnitySupportAndroid.getInstance().submitRoleInfo(roleInfo);
        }

        /// <summary>
        /// sdk pay
        /// </summary>
        public void pay(PayInfo payInfo)
        {
            // No null check here. The bridge logs an error and drops the call when payInfo is
            // null.
            VelbeLiaUnitySupportAndroid.getInstance().pay(payInfo);
        }

        /// <summary>
        /// open user center
        /// </summary>
        public void openUserCenter()
        {
            VelbeLiaUnitySupportAndroid.getInstance().openUserCenter();
        }

        /// <summary>
        /// play reward ad
        /// </summary>
        public void playRewardedAd(string placementId)
        {
            VelbeLiaUnitySupportAndroid.getInstance().playRewardedAd(placementId);
        }

        /// <summary>
        /// play interstitial ad
        /// </summary>
        public void playInsterstitialAd(string placementId)
        {
            VelbeLiaUnitySupportAndroid.getInstance().playInsterstitialAd(placementId);
        }

        /// <summary>
        /// upload game archives file
        /// </summary>
        public void uploadArchivesFile(string filePath, string fileName)
        {
            // The order stays filePath, fileName, matching the Java call.
            VelbeLiaUnitySupportAndroid.getInstance().uploadArchivesFile(filePath, fileName);
        }

        /// <summary>
        /// download game archives file
        /// </summary>
        public void downloadArchivesFile(bool needDownload, string filePath)
        {
            // needDownload precedes filePath, matching the Java call's argument order.
            VelbeLiaUnitySupportAndroid.getInstance().downloadArchivesFile(needDownload, filePath);
        }

        /// <summary>
        /// close right age floatView
        /// </summary>
        public void closeRightAgeFloatView()
        {
            VelbeLiaUnitySupportAndroid.getInstance().closeRightAgeFloatView();
        }

        /// <summary>
        /// set account change enable
        /// </summary>
        public void setAccountChangeClose(bool isClose)
        {
            VelbeLiaUnitySupportAndroid.getInstance().setAccountChangeClose(isClose);
        }

        /// <summary>
        /// submit game progress point
        /// </summary>
        public void submitGameProgressPoint(string point, string extra)
        {
            VelbeLiaUnitySupportAndroid.getInstance().submitGameProgressPoint(point, extra);
        }
    }
}
