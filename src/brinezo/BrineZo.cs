using UnityEngine;

namespace brinezo
{
    /// <summary>
    /// Public entry point. Each method forwards its arguments unchanged to BrineZoImp, and no
    /// argument checks happen at this layer.
    /// </summary>
    public class BrineZo
    {
        private static BrineZo _instance;
        /// <summary>
        /// Created on the first call. Every later call returns the same instance.
        /// </summary>
        public static BrineZo getInstance()
        {
            if (_instance == null)
            {
                _instance = new BrineZo();
            }
            return _instance;
        }

        /// <summary>
        /// A null listener is only caught in the Android bridge, which logs an error and returns.
        /// </summary>
        public void setListener(BrineZoListener listener)
        {
            BrineZoImp.getInstance().setListener(listener);
        }

        /// <summary>
        /// init sdk
        /// </summary>
        public void init()
        {
            BrineZoImp.getInstance().init();
        }

        /// <summary>
        /// login sdk
        /// </summary>
        public void login()
        {
            BrineZoImp.getInstance().login();
        }

        /// <summary>
        /// logout sdk
        /// </summary>
        public void logout()
        {
            BrineZoImp.getInstance().logout();
        }

        /// <summary>
        /// submit role info
        /// </summary>
        public void submitRoleInfo(RoleInfo roleInfo)
        {
            // A null roleInfo is passed through here and rejected only by the bridge.
            BrineZoImp.getInstance().submitRoleInfo(roleInfo);
        }

        /// <summary>
        /// sdk pay
        /// </summary>
        public void pay(PayInfo payInfo)
        {
            // A null payInfo is passed through here and rejected only by the bridge.
            BrineZoImp.getInstance().pay(payInfo);
        }

        /// <summary>
        /// open user center
        /// </summary>
        public void openUserCenter()
        {
            BrineZoImp.getInstance().openUserCenter();
        }

        /// <summary>
        /// play reward ad
        /// </summary>
        public void playRewardedAd(string placementId)
        {
            BrineZoImp.getInstance().playRewardedAd(placementId);
        }

        /// <summary>
        /// play interstitial ad
        /// </summary>
        public void playInsterstitialAd(string placementId)
        {
            BrineZoImp.getInstance().playInsterstitialAd(placementId);
        }

        /// <summary>
        /// upload game archives file
        /// </summary>
        public void uploadArchivesFile(string filePath, string fileName)
        {
            // The argument order is filePath then fileName. It is kept the same through every
            // layer down to the Java call.
            BrineZoImp.getInstance().uploadArchivesFile(filePath, fileName);
        }

        /// <summary>
        /// download game archives file
        /// </summary>
        public void downloadArchivesFile(bool needDownload, string filePath)
        {
            // needDownload travels as a Java boolean ahead of filePath.
            BrineZoImp.getInstance().downloadArchivesFile(needDownload, filePath);
        }

        /// <summary>
        /// close right age float view
        /// </summary>
        public void closeRightAgeFloatView()
        {
            BrineZoImp.getInstance().closeRightAgeFloatView();
        }

        /// <summary>
        /// set account change enable
        /// </summary>
        public void setAccountChangeClose(bool isClose)
        {
            BrineZoImp.getInstance().setAccountChangeClose(isClose);
        }

        /// <summary>
        /// submit game progress point
        /// </summary>
        public void submitGameProgressPoint(string point, string extra)
        {
            BrineZoImp.getInstance().submitGameProgressPoint(point, extra);
        }
    }
}
