using System;
using UnityEngine;
using Xunit;

/// <summary>
/// The example's world with a saved plot point 2 continued from the menu: jiuloujie, the player
/// at x -9.3 facing right and under control (BorderL ends at x -10, item "5" spans -4.5..-3.5).
/// </summary>
public abstract class InGame : Engine
{
    protected static void RunUntil(Func<bool> done, float seconds)
    {
        for (int i = 0; i < seconds * 60 && !done(); i++)
        {
            Host.Frame();
        }
        Assert.True(done());
    }

    protected static PlayerController Continue()
    {
        World.Build();
        Host.Frame();
        GameEntry.DataSave.SetPlotPoint(2);
        Host.Run(2.5f);
        Program.Run(new[] { "tap", "btn_continue" });
        RunUntil(() => GameEntry.Player.controller.IsController, 10);
        return GameEntry.Player.controller;
    }
}

public class FrameLoopTests : InGame
{
    [Fact]
    public void EntryFindsTheSceneObjectsAfterTheLoadAndOpensTheMenu()
    {
        World.Build();
        Host.Run(0.5f);
        Assert.Equal("CM", GameEntry.CM.cm.name);
        Assert.Equal("Player", GameEntry.Player.controller.name);
        Assert.Equal("Chapters", GameEntry.Chapters.chapter.name);
        Assert.Contains("view UIMain(Clone): show", lines);
        Assert.True(GameEntry.UI.GetUIForm(UIFormId.UIMain).gameObject.activeSelf);
        Assert.DoesNotContain(lines, l => l.StartsWith("error"));
    }

    [Fact]
    public void KeysWalkTurnAndStopAtTheBorder()
    {
        var player = Continue();
        GameEntry.inst.isJoystick = false;
        float x = player.transform.position.x;
        Host.Key(KeyCode.RightArrow, true);
        Host.Run(1);
        Assert.InRange(player.transform.position.x, x + 1.4f, x + 1.5f);
        Assert.Equal(PlayerState.run, player.state);
        Assert.Equal("run", GameEntry.Player.audioSource.clip.name);
        Assert.True(GameEntry.Player.audioSource.isPlaying);

        Host.Key(KeyCode.LeftArrow, true);
        Host.Frame();
        Assert.Equal(PlayerState.turn, player.state);
        Assert.Equal(-1f, player.transform.localScale.x);
        Assert.Equal(Vector2.zero, player.rb2d.velocity);
        Host.Run(0.6f);
        Assert.Equal(PlayerState.run, player.state);
        Host.Run(2);
        Assert.InRange(player.transform.position.x, -9.75f, -9.65f);
        Assert.Equal(Vector2.zero, player.rb2d.velocity);

        // Turning away from the border is not blocked; released during the turn, it ends idle.
        Host.Key(KeyCode.LeftArrow, false);
        Host.Key(KeyCode.RightArrow, false);
        Host.Frame();
        Host.Key(KeyCode.RightArrow, true);
        Host.Run(0.1f);
        Host.Key(KeyCode.RightArrow, false);
        Host.Run(0.6f);
        Assert.Equal(PlayerState.idle, player.state);
        Assert.Equal(1f, player.transform.localScale.x);
    }

    [Fact]
    public void OnlyRightHoldsTheOtherKeyBack()
    {
        var player = Continue();
        GameEntry.inst.isJoystick = false;
        player.LimitController(ControllerType.onlyRight);
        float x = player.transform.position.x;
        Host.Key(KeyCode.LeftArrow, true);
        Host.Run(0.5f);
        Assert.Equal(x, player.transform.position.x);
        Assert.Equal(1f, player.transform.localScale.x);
        Assert.Equal(PlayerState.idle, player.state);
        Host.Key(KeyCode.RightArrow, true);
        Host.Run(0.5f);
        Assert.InRange(player.transform.position.x, x + 0.65f, x + 0.75f);
    }

    [Fact]
    public void JoystickTiltMovesAtFullSpeed()
    {
        var player = Continue();
        float x = player.transform.position.x;
        Program.Run(new[] { "stick", "0.3" });
        Host.Run(1);
        Assert.InRange(player.transform.position.x, x + 1.4f, x + 1.5f);
        Program.Run(new[] { "stick", "-1" });
        Host.Run(1);
        Assert.Equal(-1f, player.transform.localScale.x);
        Assert.Equal(PlayerState.run, player.state);
        Assert.InRange(player.transform.position.x, x + 0.5f, x + 0.9f);
    }

    [Fact]
    public void DeepIdleAfterEightSecondsIdleButNotDuringAFlow()
    {
        var player = Continue();
        var animator = player.GetComponent<Animator>();
        Host.Run(7.5f);
        Assert.False(animator.GetCurrentAnimatorStateInfo(0).IsName("deepIdle"));
        Host.Run(0.7f);
        Assert.True(animator.GetCurrentAnimatorStateInfo(0).IsName("deepIdle"));

        // The clip has ended; a running flow holds the timer.
        Host.Run(2);
        GameEntry.Chapters.curChapters.flowchart.isFlowing = true;
        Host.Run(9);
        Assert.False(animator.GetCurrentAnimatorStateInfo(0).IsName("deepIdle"));
        GameEntry.Chapters.curChapters.flowchart.OnFlowEnd();
        Host.Run(8.2f);
        Assert.True(animator.GetCurrentAnimatorStateInfo(0).IsName("deepIdle"));
    }

    [Fact]
    public void ItemZoneShowsItsPromptOnlyWhileThePlayerIsInsideAndUnderControl()
    {
        var player = Continue();
        var chapter = GameEntry.Chapters.curChapters;
        var item = chapter.curScene.transform.Find("item5").GetComponent<ItemInteract>();
        GameObject act = item.transform.Find("act").gameObject;
        Program.Run(new[] { "stick", "1" });
        RunUntil(() => act.activeSelf, 5);
        Program.Run(new[] { "stick", "0" });
        Host.Frame();
        Assert.Same(item, chapter.curInteract);
        Assert.True(UIGame.inst.Interact.activeSelf);

        // Inside the zone, the prompt follows control (OnTriggerStay2D).
        player.CanController(false);
        Host.Run(0.1f);
        Assert.False(act.activeSelf);
        Assert.False(UIGame.inst.Interact.activeSelf);
        player.CanController(true);
        Host.Run(0.1f);
        Assert.True(act.activeSelf);
        Assert.True(UIGame.inst.Interact.activeSelf);

        Program.Run(new[] { "stick", "1" });
        RunUntil(() => !act.activeSelf, 3);
        Host.Frame();
        Assert.Null(chapter.curInteract);
        Assert.False(UIGame.inst.Interact.activeSelf);
    }
}
