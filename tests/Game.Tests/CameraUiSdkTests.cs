using System;
using System.Collections.Generic;
using brinezo;
using Cinemachine;
using Doozy.Engine.UI;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class CameraUiSdkTests : Engine
{
    CameraComponent Camera()
    {
        Node("CM", null, typeof(CinemachineVirtualCamera), typeof(CinemachineFramingTransposer),
            typeof(CinemachineConfiner), typeof(CinemachineCollisionImpulseSource)).transform.position = new Vector3(0, 0, -10);
        var camera = Node("Camera", null, typeof(CameraComponent)).GetComponent<CameraComponent>();
        camera.AfterSceneLoad();
        return camera;
    }

    [Fact]
    public void CameraFollowsInsideItsBorderAndShakesForTheGivenTime()
    {
        var camera = Camera();
        Transform cm = camera.cm.transform;
        var player = Node("Player").transform;
        player.position = new Vector3(3, 1, 0);
        camera.SetFollow(player);
        Host.Frame();
        Assert.Equal(new Vector3(3, 1, -10), cm.position);
        var border = Node("Border", null, typeof(BoxCollider2D)).GetComponent<BoxCollider2D>();
        border.size = new Vector2(10, 6);
        camera.SetBorder(border);
        player.position = new Vector3(20, -9, 0);
        Host.Frame();
        Assert.Equal(new Vector3(5, -3, -10), cm.position);
        camera.Shake(0.5f);
        Host.Frame();
        Assert.Equal(0.05f, Math.Abs(cm.position.y + 3), 4);
        Host.Run(0.6f);
        Assert.Equal(new Vector3(5, -3, -10), cm.position);
    }

    [Fact]
    public void DeadZoneReturnsToItsBaseAndTrackedOffsetReachesItsValue()
    {
        var camera = Camera();
        camera.SetBaseZone(0.1f, 0.2f);
        camera.SetDeadZone(0.5f, 0.6f);
        Assert.Equal(0.5f, camera.transposer.m_DeadZoneHeight);
        Assert.Equal(0.6f, camera.transposer.m_DeadZoneWidth);
        camera.ReSetDeadZone();
        Assert.Equal(0.1f, camera.transposer.m_DeadZoneHeight);
        Assert.Equal(0.2f, camera.transposer.m_DeadZoneWidth);

        var player = Node("Player").transform;
        camera.SetFollow(player);
        camera.SetTrackedOffset(2, 1);
        Host.Run(0.5f);
        Assert.InRange(camera.transposer.m_TrackedObjectOffset.x, 0.8f, 1.2f);
        Host.Run(0.6f);
        Assert.Equal(new Vector3(2, 0, 0), camera.transposer.m_TrackedObjectOffset);
        Assert.Equal(2f, camera.cm.transform.position.x, 4);
        camera.SetTrackedOffset(-1, 0);
        Assert.Equal(new Vector3(-1, 0, 0), camera.transposer.m_TrackedObjectOffset);
    }

    UIComponent Ui()
    {
        var end = World.Ui(null, "UIEnd", typeof(UIView), typeof(UIEnd));
        var borders = World.Ui(end.transform, "Border");
        foreach (var side in new[] { "LeftBorder", "RightBorder", "TopBorder", "BottomBorder" })
        {
            World.Ui(borders.transform, side);
        }
        var panel = World.Ui(end.transform, "end");
        World.Ui(panel.transform, "shadow", typeof(Image));
        var image = World.Ui(panel.transform, "Image", typeof(Image));
        World.Ui(image.transform, "Text", typeof(Text)).SetActive(false);
        Resources.Add("UIEnd", end);
        return World.Ui(null, "UI", typeof(UIComponent)).GetComponent<UIComponent>();
    }

    [Fact]
    public void FormIsInstantiatedOnceThenHiddenAndReusedFromThePool()
    {
        var ui = Ui();
        ui.OpenUIForm(UIFormId.UIEnd);
        UIFormLogic form = ui.GetUIForm(UIFormId.UIEnd);
        Assert.IsType<UIEnd>(form);
        Assert.Same(ui.transform, form.transform.parent);
        ui.CloseUIForm(UIFormId.UIEnd);
        Assert.False(form.gameObject.activeSelf);
        ui.OpenUIForm(UIFormId.UIEnd);
        Assert.Same(form, ui.GetUIForm(UIFormId.UIEnd));
        Assert.Equal(1, ui.transform.childCount);
        Assert.True(form.gameObject.activeSelf);
        Assert.Equal(new[] { "view UIEnd(Clone): show", "view UIEnd(Clone): hide", "view UIEnd(Clone): show" }, lines);
    }

    [Fact]
    public void FormOnTopPausesTheFormBelowUntilItCloses()
    {
        var ui = Ui();
        ui.Popanel();
        ui.OpenUIForm(UIFormId.UIEnd);
        UIFormLogic below = ui.GetUIForm(UIFormId.UIEnd);
        var top = World.Ui(ui.transform, "Dialog", typeof(UIView), typeof(UIFormLogic)).GetComponent<UIFormLogic>();
        top.UI = ui;
        top.OnInit();
        top.OnShow();
        var group = below.GetComponent<CanvasGroup>();
        Assert.False(group.blocksRaycasts);
        Assert.Equal(1f, group.alpha);
        top.OnHide();
        Assert.True(group.blocksRaycasts);
        Assert.False(top.gameObject.activeSelf);
        Assert.True(below.gameObject.activeSelf);
    }

    OkSDK Sdk()
    {
        return Node("OkSDK", null, typeof(OkSDK)).GetComponent<OkSDK>();
    }

    [Fact]
    public void GamePointReachesTheSdk()
    {
        Sdk();
        OkSDK.inst.SetGamePoint("3");
        Assert.Contains("sdk requestSdkGameProgressPoint(3, )", lines);
    }

    [Fact]
    public void UserCenterOpensOnlyOnceLoginIsMarked()
    {
        Sdk();
        OkSDK.inst.OpenUserCenter();
        Assert.DoesNotContain("sdk requestSdkUserCenter()", lines);
        OkSDK.inst.Oninit();
        OkSDK.inst.OpenUserCenter();
        Assert.Contains("sdk requestSdkUserCenter()", lines);
    }

    [Fact]
    public void RegisteredOkSdkGoesFromInitToLoginToRoleInfo()
    {
        var sdk = Sdk();
        BrineZo.getInstance().setListener(sdk);
        sdk.init();
        Host.Run(0.05f);
        Assert.Equal(new[]
        {
            "sdk setUnityGameObjectName(OkSDK)",
            "sdk requestSdkInit()",
            "sdk requestSdkCloseAccountChange(True)",
            "sdk requestSdkLogin()",
            "sdk requestSdkSubmitRoleInfo(login, guest, guest, 1, 1, 区服名称, 0, 0, 1234567890, 0, 0)",
        }, lines);
        Assert.True(sdk.isLogin);
    }

    [Fact]
    public void DemoRegistersAtStartLogsInAfterInitAndIsNeverPaid()
    {
        var demo = Node("SdkDemo", null, typeof(VelbeLiaGameDemo)).GetComponent<VelbeLiaGameDemo>();
        Host.Frame();
        demo.init();
        Host.Frame();
        Assert.Equal(new[] { "sdk setUnityGameObjectName(SdkDemo)", "sdk requestSdkInit()", "sdk requestSdkLogin()" }, lines);
        demo.pay();
        Host.Frame();
        Assert.Contains("sdk requestSdkPay(com.xxx.xxx, 1234567890, 1, 商品名称)", lines);
        Assert.Contains("not paid: no billing service here", lines);
    }
}
