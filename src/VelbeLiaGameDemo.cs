/*
 * Sample listener that drives the BrineZo SDK and receives its results. Start registers it, and
 * only its gameObject name is sent to the Android activity. Each public action method builds fixed
 * sample data and forwards it through BrineZo and BrineZoImp to VelbeLiaUnitySupportAndroid, which
 * calls Java. Results come back through the overridden callbacks. A successful init starts login,
 * and so does a successful logout. Most failure callbacks only log the message.
 */
using UnityEngine;
using UnityEngine.UI;
using brinezo;

public class VelbeLiaGameDemo : BrineZoListener
{
    /// <summary>
    /// Sent with the download request and read again in onDownloadArchivesFileSuccess, because
    /// ArchivesInfo does not carry it back.
    /// </summary>
    public bool needDownload = true;
    void Start()
    {
        // Registration happens here, before any button action; a null listener or missing activity
        // is only logged further down the chain and not retried.
        BrineZo.getInstance().setListener(this);
    }

    public void init()
    {
        BrineZo.getInstance().init();
    }

    public void login()
    {
        BrineZo.getInstance().login();
    }

    public void logout()
    {
        BrineZo.getInstance().logout();
    }

    public void submitRoleInfo()
    {
        // Every field is a string, even level, timestamp and balances; they are forwarded to Java
        // in a fixed positional order.
        RoleInfo roleInfo = new RoleInfo();
        roleInfo.scene = "login";
        roleInfo.roleId = "1";
        roleInfo.roleName = "角色名称";
        roleInfo.roleLevel = "1";
        roleInfo.serverId = "1";
        roleInfo.serverName = "区服名称";
        roleInfo.vipLevel = "0";
        roleInfo.power = "0";
        roleInfo.createTime = "1234567890";
        roleInfo.balance = "0";
        roleInfo.currency = "0";

        BrineZo.getInstance().submitRoleInfo(roleInfo);
    }

    public void pay()
    {
        // All fifteen values reach Java positionally, so each must be set; createTime is not part
        // of the pay call.
        PayInfo payInfo = new PayInfo();
        payInfo.productId = "com.xxx.xxx";
        payInfo.orderId = "1234567890";
        payInfo.channel = "1";
        payInfo.extraInfo = "0";
        payInfo.productName = "商品名称";
        payInfo.productDesc = "商品描述";
        payInfo.roleId = "1";
        payInfo.roleName = "角色名称";
        payInfo.roleLevel = "角色等级";
        payInfo.serverId = "1";
        payInfo.serverName = "区服名称";
        payInfo.vipLevel = "0";
        payInfo.power = "0";
        payInfo.balance = "0";
        payInfo.currency = "0";

        BrineZo.getInstance().pay(payInfo);
    }

    public void openUserCenter()
    {
        BrineZo.getInstance().openUserCenter();
    }

    public void playRewardedAd()
    {
        string placementId = "";

        BrineZo.getInstance().playRewardedAd(placementId);
    }

    public void playInsterstitialAd()
    {
        string placementId = "";

        BrineZo.getInstance().playInsterstitialAd(placementId);
    }

    public void uploadArchivesFile()
    {
        string fileName = "";
        string filePath = "";

        BrineZo.getInstance().uploadArchivesFile(filePath, fileName);
    }

    public void downloadArchivesFile()
    {
        string filePath = "";

        // Passes the inspector-set flag unchanged; the same flag is read again when the result
        // arrives.
        BrineZo.getInstance().downloadArchivesFile(needDownload, filePath);
    }

    public void closeRightAgeFloatView()
    {
        BrineZo.getInstance().closeRightAgeFloatView();
    }

    public void setAccountChangeClose()
    {
        // Always passes false, so this action never sets the flag to true.
        BrineZo.getInstance().setAccountChangeClose(false);
    }

    public void submitGameProgressPoint()
    {
        string point = "新手引导";
        string extra = "";

        BrineZo.getInstance().submitGameProgressPoint(point, extra);
    }

    public override void onInitSuccess()
    {
        // Init success chains straight into login, so calling init alone starts the whole login
        // flow.
        login();
    }

    public override void onInitFailure(ErrorInfo errorInfo)
    {
        Debug.Log(errorInfo.msg);
    }

    public override void onLoginSuccess(UserInfo userInfo)
    {
        // The values are only copied into locals and dropped; nothing keeps the logged-in user
        // after this returns.
        string userId = userInfo.userId;
        string userName = userInfo.userName;
        string vsign = userInfo.vsign;
        string time = userInfo.time;
    }

    public override void onLoginFailure(ErrorInfo errorInfo)
    {
        Debug.Log(errorInfo.msg);
    }

    public override void onLogoutSuccess()
    {
        // Logout success reopens login at once, so this flow never leaves the user logged out.
        login();
    }

    public override void onLogoutFailure(ErrorInfo errorInfo)
    {
        Debug.Log(errorInfo.msg);
    }

    public override void onGetRealNameStatusSuccess(RealNameStatusInfo realNameStatusInfo)
    {
        Debug.Log("GameDemo onGetRealNameStatusSuccess -- 1");
        // Age and adult status are read and logged only for verified users; unverified users log a
        // single line between the two markers.
        if (realNameStatusInfo.isReal)
        {
            Debug.Log("用户已实名认证");

            bool isAdult = realNameStatusInfo.isAdult;
            int age = realNameStatusInfo.age;

            if (isAdult)
            {
                Debug.Log("用户已成年");
                Debug.Log("用户年龄：" + age);
            }
            else
            {
                Debug.Log("用户未成年");
                Debug.Log("用户年龄：" + age);
            }
        }
        else
        {
            Debug.Log("用户未实名认证");
        }
        Debug.Log("GameDemo onGetRealNameStatusSuccess -- 2");
    }

    public override void onGetRealNameStatusFailure(ErrorInfo errorInfo)
    {
        Debug.Log(errorInfo.msg);
    }

    /// <summary>
    /// These success and close callbacks are deliberately empty and need no action in this sample.
    /// </summary>
    public override void onOpenUserCenterSuccess()
    {
    }

    public override void onOpenUserCenterFailure(ErrorInfo errorInfo)
    {
        Debug.Log(errorInfo.msg);
    }

    public override void onCloseUserCenter()
    {
    }

    public override void onSubmitRoleInfoSuccess()
    {
    }

    public override void onSubmitRoleInfoFailure(ErrorInfo errorInfo)
    {
        Debug.Log(errorInfo.msg);
    }

    public override void onPaySuccess(PayCallBackInfo payCallBackInfo)
    {
        // Order and product ids are read but not used, so nothing is granted to the player here.
        string orderId = payCallBackInfo.orderId;
        string productId = payCallBackInfo.productId;
    }

    public override void onPayFailure(PayCallBackInfo payCallBackInfo)
    {
        // Payment failures report through PayCallBackInfo.msg, not ErrorInfo like the other
        // failure callbacks.
        Debug.Log(payCallBackInfo.msg);
    }

    public override void onRewardedAdStartPlay(AdInfo adInfo)
    {
        Debug.Log("激励广告开始播放");
    }

    public override void onRewardedAdEndPlay(AdInfo adInfo)
    {
        Debug.Log("激励广告结束播放");
    }

    public override void onRewardedAdPlayFailure(AdInfo adInfo)
    {
        Debug.Log("激励广告播放失败");
        Debug.Log(adInfo.msg);
    }

    public override void onRewardedAdReward(AdInfo adInfo)
    {
        // Only logs; any in-game reward for watching the ad would have to be added here.
        Debug.Log("激励广告激励回调");
    }

    public override void onRewardedAdClicked(AdInfo adInfo)
    {
        Debug.Log("激励广告被点击了");
    }

    public override void onRewardedAdClosed(AdInfo adInfo)
    {
        Debug.Log("激励广告被关闭了");
    }

    public override void onInterstitialAdStardPlay(AdInfo adInfo)
    {
        Debug.Log("插屏广告开始播放");
    }

    public override void onInterstitialAdEndPlay(AdInfo adInfo)
    {
        Debug.Log("插屏广告结束播放");
    }

    public override void onInterstitialAdPlayFailure(AdInfo adInfo)
    {
        Debug.Log("插屏广告播放失败");
        Debug.Log(adInfo.msg);
    }

    public override void onInterstitialAdShow(AdInfo adInfo)
    {
        Debug.Log("插屏广告被展示了");
    }

    public override void onInterstitialAdShowFailure(AdInfo adInfo)
    {
        Debug.Log("插屏广告展示失败");
        Debug.Log(adInfo.msg);
    }

    public override void onInterstitialAdClicked(AdInfo adInfo)
    {
        Debug.Log("插屏广告被点击了");
    }

    public override void onInterstitialAdClosed(AdInfo adInfo)
    {
        Debug.Log("插屏广告被关闭了");
    }

    public override void onUploadArchivesFileSuccess()
    {
        Debug.Log("游戏存档文件上传成功");
    }

    public override void onUploadArchivesFileFailure(ErrorInfo errorInfo)
    {
        Debug.Log("游戏存档文件上传失败");
        Debug.Log(errorInfo.msg);
    }

    public override void onDownloadArchivesFileSuccess(ArchivesInfo archivesInfo)
    {
        string downloadAddress = archivesInfo.downloadAddress;
        string filePath = archivesInfo.filePath;
        // The flag comes from this object's field, not from the callback data.
        bool needDownload = this.needDownload;
    }

    public override void onDownloadArchivesFileFailure(ErrorInfo errorInfo)
    {
        Debug.Log("游戏存档文件获取失败");
        Debug.Log(errorInfo.msg);
    }

    public override void onSubmitGameProgressPointSuccess()
    {
        Debug.Log("游戏进度打点上报成功");
    }

    public override void onSubmitGameProgressPointFailure(ErrorInfo errorInfo)
    {
        Debug.Log("游戏进度打点上报失败");
        Debug.Log(errorInfo.msg);
    }
}
