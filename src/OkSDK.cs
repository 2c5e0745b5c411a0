/*
 * Connects the game to the BrineZo SDK through a chain of callbacks. Awake registers this object
 * as the SDK listener and starts init after 0.2 seconds. A successful init triggers login, and a
 * successful login sets isLogin and submits role info built from the user id. OpenUserCenter and
 * SetGamePoint forward to the SDK, and OpenUserCenter does nothing until isLogin is true. Most
 * other listener callbacks are empty, so ad, pay, archive and logout events have no effect here.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;
using UnityEngine.U2D;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using Spine.Unity;
using brinezo;
using DDebug;

public class OkSDK : BrineZoListener
{
    /// <summary>
    /// Each Awake overwrites this, so with several instances it points at the last one to wake.
    /// </summary>
    public static OkSDK inst;
    /// <summary>
    /// Set to true by Oninit or onLoginSuccess and never set back to false in this class, since
    /// onLogoutSuccess is empty.
    /// </summary>
    public bool isLogin = false;
    void Awake()
    {
        inst = this;
        // The listener is registered before init runs, so the init result callbacks reach this
        // object.
        BrineZo.getInstance().setListener(this);
        // Init runs from a coroutine on this component, so disabling or destroying it within the
        // first 0.2 seconds skips init.
        StartCoroutine(DelayInit());
    }

    /// <summary>
    /// Sets the logged-in flag directly, without going through the SDK login flow.
    /// </summary>
    public void Oninit()
    {
        isLogin = true;
    }
    public void OpenUserCenter()
    {
        if (!isLogin) return;
        BrineZo.getInstance().openUserCenter();
    }

    IEnumerator DelayInit()
    {
        yield return new WaitForSeconds(0.2f);
        init();
    }
    public void init()
    {
        brinezo.BrineZo.getInstance().init();
        brinezo.BrineZo.getInstance().setAccountChangeClose(true);
    }
    
    public void login()
    {
        brinezo.BrineZo.getInstance().login();
    }

    public void SetGamePoint(string point)
    {
        // The progress point is sent with an empty string as the second argument.
        BrineZo.getInstance().submitGameProgressPoint(point,"");
    }

    public override void onInitSuccess()
    {
        // A successful init starts login with no further game input.
        login();
    }

    public override void onInitFailure(ErrorInfo errorInfo)
    {
        // A failure is only logged, with no retry, so login never starts and isLogin stays false.
        Debug.Log(errorInfo.msg);
    }

    public override void onLoginSuccess(UserInfo userInfo)
    {
        String userId = userInfo.userId;
        isLogin = true;
        // The same user id is used as both role id and role name.
        submitRoleInfo(userId);
    }

    public void submitRoleInfo(string userId)
    {
        // Every field except roleId and roleName is a fixed literal, and the scene is always
        // "login".
        RoleInfo roleInfo = new RoleInfo();
        roleInfo.scene = "login";
        roleInfo.roleId = userId;
        roleInfo.roleName = userId;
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

    public override void onCloseUserCenter()
    {
    }

    public override void onDownloadArchivesFileFailure(ErrorInfo errorInfo)
    {
    }

    public override void onDownloadArchivesFileSuccess(ArchivesInfo archivesInfo)
    {
    }

    public override void onGetRealNameStatusFailure(ErrorInfo errorInfo)
    {
    }

    public override void onGetRealNameStatusSuccess(RealNameStatusInfo realNameStatusInfo)
    {
    }

    public override void onInterstitialAdClicked(AdInfo adInfo)
    {
    }

    public override void onInterstitialAdClosed(AdInfo adInfo)
    {
    }

    public override void onInterstitialAdEndPlay(AdInfo adInfo)
    {
    }

    public override void onInterstitialAdPlayFailure(AdInfo adInfo)
    {
    }

    public override void onInterstitialAdShow(AdInfo adInfo)
    {
    }

    public override void onInterstitialAdShowFailure(AdInfo adInfo)
    {
    }

    public override void onInterstitialAdStardPlay(AdInfo adInfo)
    {
    }

    /// <summary>
    /// Nothing happens on login failure, so isLogin stays false and OpenUserCenter remains a no-op.
    /// </summary>
    public override void onLoginFailure(ErrorInfo errorInfo)
    {
    }

    public override void onLogoutFailure(ErrorInfo errorInfo)
    {
    }

    public override void onLogoutSuccess()
    {
    }

    public override void onOpenUserCenterFailure(ErrorInfo errorInfo)
    {
    }

    public override void onOpenUserCenterSuccess()
    {
    }

    public override void onPayFailure(PayCallBackInfo payCallBackInfo)
    {
    }

    public override void onPaySuccess(PayCallBackInfo payCallBackInfo)
    {
    }

    public override void onRewardedAdClicked(AdInfo adInfo)
    {
    }

    public override void onRewardedAdClosed(AdInfo adInfo)
    {
    }

    public override void onRewardedAdEndPlay(AdInfo adInfo)
    {
    }

    public override void onRewardedAdPlayFailure(AdInfo adInfo)
    {
    }

    public override void onRewardedAdReward(AdInfo adInfo)
    {
    }

    public override void onRewardedAdStartPlay(AdInfo adInfo)
    {
    }

    public override void onSubmitGameProgressPointFailure(ErrorInfo errorInfo)
    {
    }

    public override void onSubmitGameProgressPointSuccess()
    {
    }

    public override void onSubmitRoleInfoFailure(ErrorInfo errorInfo)
    {
    }

    public override void onSubmitRoleInfoSuccess()
    {
    }

    public override void onUploadArchivesFileFailure(ErrorInfo errorInfo)
    {
    }

    public override void onUploadArchivesFileSuccess()
    {
    }
}
