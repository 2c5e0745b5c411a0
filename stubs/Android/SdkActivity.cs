// Stand-in for the publisher's Android activity (sign-in, ads, billing and cloud saves), plain:
// every request is printed, and its answer goes on a later frame to the BrineZoListener of the
// object whose name setUnityGameObjectName gave. Init, login (a local guest), logout, role info,
// progress point and user center succeed; pay is never paid; ads and cloud saves fail.
using System;
using brinezo;
using UnityEngine;

namespace Android
{
    public class SdkActivity : AndroidJavaObject
    {
        public static SdkActivity current = new SdkActivity();
        string listenerName;

        void Request(string call, Action<BrineZoListener> answer, params object[] args)
        {
            Host.Log("sdk " + call + "(" + string.Join(", ", args) + ")");
            string name = listenerName;
            if (answer != null && name != null)
            {
                Host.Later(() =>
                {
                    GameObject go = GameObject.Find(name);
                    BrineZoListener listener = go != null ? go.GetComponent<BrineZoListener>() : null;
                    if (listener != null)
                    {
                        answer(listener);
                    }
                });
            }
        }

        public void setUnityGameObjectName(string name)
        {
            listenerName = name;
            Request("setUnityGameObjectName", null, name);
        }

        public void requestSdkInit()
        {
            Request("requestSdkInit", l => l.onInitSuccess());
        }

        public void requestSdkLogin()
        {
            var user = new UserInfo { userId = "guest", userName = "Guest", vsign = "", time = DateTimeOffset.UtcNow.ToUnixTimeSeconds().ToString() };
            Request("requestSdkLogin", l => l.onLoginSuccess(user));
        }

        public void requestSdkLogout()
        {
            Request("requestSdkLogout", l => l.onLogoutSuccess());
        }

        public void requestSdkSubmitRoleInfo(string scene, string roleId, string roleName, string roleLevel, string serverId, string serverName, string vipLevel, string power, string createTime, string balance, string currency)
        {
            Request("requestSdkSubmitRoleInfo", l => l.onSubmitRoleInfoSuccess(), scene, roleId, roleName, roleLevel, serverId, serverName, vipLevel, power, createTime, balance, currency);
        }

        public void requestSdkPay(string productId, string orderId, string channel, string extraInfo, string productName, string productDesc, string roleId, string roleName, string roleLevel, string serverId, string serverName, string vipLevel, string power, string balance, string currency)
        {
            var info = new PayCallBackInfo { orderId = orderId, productId = productId, msg = "not paid: no billing service here" };
            Request("requestSdkPay", l => l.onPayFailure(info), productId, orderId, channel, productName);
        }

        public void requestSdkUserCenter()
        {
            Request("requestSdkUserCenter", l =>
            {
                l.onOpenUserCenterSuccess();
                Host.Later(l.onCloseUserCenter);
            });
        }

        public void requestSdkRewardAd(string placementId)
        {
            var info = new AdInfo { msg = "no ad service here", placementId = placementId };
            Request("requestSdkRewardAd", l => l.onRewardedAdPlayFailure(info), placementId);
        }

        public void requestSdkInterstitialAd(string placementId)
        {
            var info = new AdInfo { msg = "no ad service here", placementId = placementId };
            Request("requestSdkInterstitialAd", l => l.onInterstitialAdPlayFailure(info), placementId);
        }

        public void requestSdkUploadArchivesFile(string filePath, string fileName)
        {
            var error = new ErrorInfo { msg = "no cloud save here" };
            Request("requestSdkUploadArchivesFile", l => l.onUploadArchivesFileFailure(error), filePath, fileName);
        }

        public void requestSdkDownloadArchivesFile(bool needDownload, string filePath)
        {
            var error = new ErrorInfo { msg = "no cloud save here" };
            Request("requestSdkDownloadArchivesFile", l => l.onDownloadArchivesFileFailure(error), needDownload, filePath);
        }

        public void requestSdkCloseRightAgeFloatView()
        {
            Request("requestSdkCloseRightAgeFloatView", null);
        }

        public void requestSdkCloseAccountChange(bool isClose)
        {
            Request("requestSdkCloseAccountChange", null, isClose);
        }

        public void requestSdkGameProgressPoint(string point, string extra)
        {
            Request("requestSdkGameProgressPoint", l => l.onSubmitGameProgressPointSuccess(), point, extra);
        }
    }
}
