/*
 * Tests of the camera, the form layer and the two SDK front ends. Camera and Ui build the example
 * world and run it until the camera or the menu is ready, then return the component that GameEntry
 * holds; the SDK tests read the "sdk" lines that calls print through Host.Output. Positions and
 * sizes are compared with the numbers worked out in each test.
 */
using System;
using Doozy.Engine.UI;
using UnityEngine;
using Xunit;

public class CameraUiSdkTests : Engine
{
    /// <summary>
    /// The example's camera, once the menu has placed it at z -4.
    /// </summary>
    static CameraComponent Camera()
    {
        World.Build();
        Host.Run(1.5f);
        return GameEntry.CM;
    }

    [Fact]
    public void CameraFollowsInsideItsBorderAndShakesForTheGivenTime()
    {
        // The example's camera sits at z -4, and that value is kept in every expected position
        // below.
        var camera = Camera();
        Transform cm = camera.cm.transform;
        var player = Node("Player").transform;
        player.position = new Vector3(3, 1, 0);
        camera.SetFollow(player);
        Host.Frame();
        Assert.Equal(new Vector3(3, 1, -4), cm.position);
        var border = Node("Border", null, typeof(BoxCollider2D)).GetComponent<BoxCollider2D>();
        border.size = new Vector2(10, 6);
        // A 10 by 6 box at the origin has half extents 5 and 3, so a player at (20, -9) is clamped
        // to (5, -3).
        camera.SetBorder(border);
        player.position = new Vector3(20, -9, 0);
        Host.Frame();
        Assert.Equal(new Vector3(5, -3, -4), cm.position);
        camera.Shake(0.5f);
        Host.Frame();
        // During the shake, y sits 0.05 from -3 on either side. At 0.5 s it is still shaking, and
        // by about 0.62 s the camera is back on the clamped point.
        Assert.Equal(0.05f, Math.Abs(cm.position.y + 3), 4);
        Host.Run(0.4f);
        Assert.Equal(0.05f, Math.Abs(cm.position.y + 3), 4);
        Host.Run(0.2f);
        Assert.Equal(new Vector3(5, -3, -4), cm.position);
    }

    [Fact]
    public void DeadZoneReturnsToItsBaseAndTrackedOffsetReachesItsValue()
    {
        var camera = Camera();
        camera.SetBaseZone(0.1f, 0.2f);
        camera.SetDeadZone(0.5f, 0.6f);
        // ReSetDeadZone restores the base zone; the first argument of SetBaseZone is the height
        // and the second is the width.
        camera.ReSetDeadZone();
        Assert.Equal(0.1f, camera.transposer.m_DeadZoneHeight);
        Assert.Equal(0.2f, camera.transposer.m_DeadZoneWidth);

        var player = Node("Player").transform;
        camera.SetFollow(player);
        camera.SetTrackedOffset(2, 1);
        Host.Run(0.5f);
        // With the player at the origin, the offset's x is about halfway to 2 after 0.5 s and
        // exactly there by 1.1 s, and the camera follows it to x 2.
        Assert.InRange(camera.transposer.m_TrackedObjectOffset.x, 0.8f, 1.2f);
        Host.Run(0.6f);
        Assert.Equal(new Vector3(2, 0, 0), camera.transposer.m_TrackedObjectOffset);
        Assert.Equal(2f, camera.cm.transform.position.x, 4);
        // This call is checked at once, with no frame run.
        camera.SetTrackedOffset(-1, 0);
        Assert.Equal(new Vector3(-1, 0, 0), camera.transposer.m_TrackedObjectOffset);
    }

    /// <summary>
    /// The example's form layer, with its main menu open.
    /// </summary>
    static UIComponent Ui()
    {
        World.Build();
        Host.Frame();
        return GameEntry.UI;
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
        // Two children: the menu form opened by Ui and the single pooled UIEnd.
        Assert.Equal(2, ui.transform.childCount);
        Assert.True(form.gameObject.activeSelf);
        Assert.Equal(new[] { "view UIEnd(Clone): show", "view UIEnd(Clone): hide", "view UIEnd(Clone): show" }, lines.FindAll(l => l.StartsWith("view UIEnd")));
    }

    [Fact]
    public void EndingPanelFillsTheSixteenByNineAreaOnANarrowAndAWideScreen()
    {
        foreach (int width in new[] { 1440, 2880 })
        {
            // Each screen needs a fresh world. A 4:3 screen (1440x1080) and a wider one
            // (2880x1296) must both give the panel a width of 1920.
            Host.Reset();
            Screen.width = width;
            Screen.height = width == 1440 ? 1080 : 1296;
            Ui().OpenUIForm(UIFormId.UIEnd);
            Assert.Equal(1920f, UIEnd.inst.end.rect.width, 3);
        }
    }

    [Fact]
    public void FormOnTopPausesTheFormBelowUntilItCloses()
    {
        var ui = Ui();
        // The menu is popped first, so UIEnd is the form below the dialog.
        ui.PopPanel();
        ui.OpenUIForm(UIFormId.UIEnd);
        UIFormLogic below = ui.GetUIForm(UIFormId.UIEnd);
        var top = World.Ui(ui.transform, "Dialog", typeof(UIView), typeof(UIFormLogic)).GetComponent<UIFormLogic>();
        top.UI = ui;
        top.OnInit();
        top.OnShow();
        var group = below.GetComponent<CanvasGroup>();
        // The form below stops taking input but stays fully visible; hiding the top form gives
        // input back and deactivates only the top form.
        Assert.False(group.blocksRaycasts);
        Assert.Equal(1f, group.alpha);
        top.OnHide();
        Assert.True(group.blocksRaycasts);
        Assert.False(top.gameObject.activeSelf);
        Assert.True(below.gameObject.activeSelf);
    }

    [Fact]
    public void OkSdkSignsInAtStartSoTheMenuOpensTheUserCenter()
    {
        World.Build();
        // Asked before sign-in, this call prints no sdk line; the only user-centre request is the
        // one from the tap, after the login and the role report.
        OkSDK.inst.OpenUserCenter();
        Program.Run(new[] { "wait", "3" });
        Program.Run(new[] { "tap", "btn_user" });
        Assert.Equal(new[]
        {
            "sdk setUnityGameObjectName(OkSDK)",
            "sdk requestSdkInit()",
            "sdk requestSdkCloseAccountChange(True)",
            "sdk requestSdkLogin()",
            "sdk requestSdkSubmitRoleInfo(login, guest, guest, 1, 1, 区服名称, 0, 0, 1234567890, 0, 0)",
            "sdk requestSdkUserCenter()",
        }, lines.FindAll(l => l.StartsWith("sdk ")));
        Assert.True(OkSDK.inst.isLogin);
    }

    [Fact]
    public void DemoRegistersAtStartLogsInAfterInitAndIsNeverPaid()
    {
        var demo = Node("SdkDemo", null, typeof(VelbeLiaGameDemo)).GetComponent<VelbeLiaGameDemo>();
        Host.Frame();
        demo.init();
        Host.Frame();
        // The whole output must be these three lines: the object's name is sent at its first
        // frame, and init leads to init and then login.
        Assert.Equal(new[] { "sdk setUnityGameObjectName(SdkDemo)", "sdk requestSdkInit()", "sdk requestSdkLogin()" }, lines);
        demo.pay();
        Host.Frame();
        Assert.Contains("sdk requestSdkPay(com.xxx.xxx, 1234567890, 1, 商品名称)", lines);
        Assert.Contains("not paid: no billing service here", lines);
    }
}
