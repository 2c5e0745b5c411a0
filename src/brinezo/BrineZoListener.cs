/*
 * Abstract MonoBehaviour that a scene object derives from to receive SDK results. Every callback
 * is abstract, so a subclass must implement all of them, even those it ignores. Answers arrive
 * through the GameObject whose name was given to the bridge, so that object must still exist and
 * carry the subclass when each answer comes.
 */
using UnityEngine;

namespace brinezo
{
    /// <summary>
    /// Receives the SDK's answers; the bridge sends its GameObject's name to the Java side.
    /// </summary>
    public abstract class BrineZoListener : MonoBehaviour
    {
        /// <summary>
        /// Most failure callbacks carry an ErrorInfo, but the ad and pay callbacks use their own
        /// info types.
        /// </summary>
        public abstract void onInitSuccess();
        public abstract void onInitFailure(ErrorInfo errorInfo);
        public abstract void onLoginSuccess(UserInfo userInfo);
        public abstract void onCloseUserCenter();
        public abstract void onDownloadArchivesFileFailure(ErrorInfo errorInfo);
        public abstract void onDownloadArchivesFileSuccess(ArchivesInfo archivesInfo);
        public abstract void onGetRealNameStatusFailure(ErrorInfo errorInfo);
        public abstract void onGetRealNameStatusSuccess(RealNameStatusInfo realNameStatusInfo);
        /// <summary>
        /// Each interstitial ad event carries an AdInfo, and failing to show and failing to play
        /// are separate callbacks.
        /// </summary>
        public abstract void onInterstitialAdClicked(AdInfo adInfo);
        public abstract void onInterstitialAdClosed(AdInfo adInfo);
        public abstract void onInterstitialAdEndPlay(AdInfo adInfo);
        public abstract void onInterstitialAdPlayFailure(AdInfo adInfo);
        public abstract void onInterstitialAdShow(AdInfo adInfo);
        public abstract void onInterstitialAdShowFailure(AdInfo adInfo);
        public abstract void onInterstitialAdStardPlay(AdInfo adInfo);
        public abstract void onLoginFailure(ErrorInfo errorInfo);
        public abstract void onLogoutFailure(ErrorInfo errorInfo);
        public abstract void onLogoutSuccess();
        public abstract void onOpenUserCenterFailure(ErrorInfo errorInfo);
        public abstract void onOpenUserCenterSuccess();
        /// <summary>
        /// Both pay results carry a PayCallBackInfo, so the reason for a failure is read from that
        /// object, not from an ErrorInfo.
        /// </summary>
        public abstract void onPayFailure(PayCallBackInfo payCallBackInfo);
        public abstract void onPaySuccess(PayCallBackInfo payCallBackInfo);
        public abstract void onRewardedAdClicked(AdInfo adInfo);
        public abstract void onRewardedAdClosed(AdInfo adInfo);
        public abstract void onRewardedAdEndPlay(AdInfo adInfo);
        public abstract void onRewardedAdPlayFailure(AdInfo adInfo);
        public abstract void onRewardedAdReward(AdInfo adInfo);
        public abstract void onRewardedAdStartPlay(AdInfo adInfo);
        public abstract void onSubmitGameProgressPointFailure(ErrorInfo errorInfo);
        public abstract void onSubmitGameProgressPointSuccess();
        public abstract void onSubmitRoleInfoFailure(ErrorInfo errorInfo);
        public abstract void onSubmitRoleInfoSuccess();
        /// <summary>
        /// A cloud-save upload succeeds with no payload, unlike a download, which returns an
        /// ArchivesInfo.
        /// </summary>
        public abstract void onUploadArchivesFileFailure(ErrorInfo errorInfo);
        public abstract void onUploadArchivesFileSuccess();
    }
}
