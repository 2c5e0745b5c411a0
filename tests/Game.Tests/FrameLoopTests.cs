/*
 * Drives the example world through the same commands as the console program and checks its results
 * with the player moving, turning, idling and walking into item zones. InGame is the shared base:
 * Continue writes a save, builds the world and taps continue on the menu; InControl waits after
 * that until the player is under control. Until runs single frames until a condition holds. The
 * commands are given as text and, for Section, come from example/play.txt.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// The example's world, played through its commands.
/// </summary>
public abstract class InGame : Engine
{
    protected static PlayerController Player
    {
        get { return GameEntry.Player.controller; }
    }

    protected static ChaptersController Chapter
    {
        get { return GameEntry.Chapters.curChapters; }
    }

    protected static void Run(string command)
    {
        // Empty entries are dropped, so extra spaces between words give no empty arguments.
        Program.Run(command.Split(' ', StringSplitOptions.RemoveEmptyEntries));
    }

    protected static void Play(IEnumerable<string> commands)
    {
        foreach (string command in commands)
        {
            Run(command);
        }
    }

    /// <summary>
    /// The commands of one section of example/play.txt, from its "# title" comment to the next.
    /// </summary>
    protected static List<string> Section(string title)
    {
        // Walks up from the test binaries to the first folder that holds example/play.txt. If none
        // has it, GetDirectoryName returns null past the root and Path.Combine throws.
        string dir = AppContext.BaseDirectory;
        while (!File.Exists(Path.Combine(dir, "example", "play.txt")))
        {
            dir = Path.GetDirectoryName(dir);
        }
        // Skips to the "# title" line and drops it, then takes lines up to the next "#" line.
        // Blank lines are dropped and a missing title gives an empty list.
        return File.ReadAllLines(Path.Combine(dir, "example", "play.txt"))
            .SkipWhile(l => !l.StartsWith("# " + title)).Skip(1)
            .TakeWhile(l => !l.StartsWith("#")).Where(l => l.Trim().Length > 0).ToList();
    }

    /// <summary>
    /// Runs the frame loop until the condition holds or the time is up.
    /// </summary>
    protected static bool Until(Func<bool> condition, float seconds)
    {
        // At 60 frames a second, 25 s allows at most 1500 frames. A condition true at the start
        // runs no frame, and the last check is made once more after the loop.
        for (int i = 0; i < seconds * 60 && !condition(); i++)
        {
            Host.Frame();
        }
        return condition();
    }

    protected bool Printed(string line)
    {
        return lines.Contains(line);
    }

    /// <summary>
    /// Waits for each player block in turn, then taps its line away.
    /// </summary>
    protected void Say(params string[] ids)
    {
        foreach (string id in ids)
        {
            // Each block must print within 25 s with the player out of control. The half-second
            // wait before the tap avoids the fact that a tap made at the start of a line does not
            // skip it.
            Assert.True(Until(() => Printed("block 1000001_" + id), 25), "block " + id);
            Assert.False(Player.IsController);
            Run("wait 0.5");
            Run("tap");
        }
    }

    /// <summary>
    /// A save at the plot point, continued from the menu; returns once its scene is entered.
    /// </summary>
    protected static void Continue(int point)
    {
        // The save names the plot point and scene 1 under the keys the game reads, with plotPonit
        // spelt as it stands.
        PlayerPrefs.SetString("PlayerData", "{\"plotPonit\":" + point + ",\"curScene\":1}");
        World.Build();
        Run("wait 3");
        // After 3 s the menu is open, and the continue button is shown only because a save exists.
        Assert.True(UIMain.inst.btn_continue.activeSelf);
        Run("tap btn_continue");
        Assert.True(Until(() => Chapter != null && Chapter.curScene != null, 3));
    }

    /// <summary>
    /// Jiuloujie continued and its plot over: the player at x -9.3 facing right and under control
    /// (BorderL ends at x -10, item "5" spans -5..-3).
    /// </summary>
    protected static PlayerController InControl()
    {
        Continue(2);
        // After the plot of point 2, control can take up to 10 s to come back.
        Assert.True(Until(() => Player.IsController, 10));
        return Player;
    }
}

public class FrameLoopTests : InGame
{
    [Fact]
    public void EntryFindsTheSceneObjectsAfterTheLoadAndOpensTheMenuWithItsAgeNotice()
    {
        World.Build();
        Run("wait 3");
        Assert.Equal("CM", GameEntry.CM.cm.name);
        Assert.Equal("Player", GameEntry.Player.controller.name);
        Assert.Equal("Chapters", GameEntry.Chapters.chapter.name);
        Assert.Contains("view UIMain(Clone): show", lines);
        Assert.True(GameEntry.UI.GetUIForm(UIFormId.UIMain).gameObject.activeSelf);
        Assert.DoesNotContain(lines, l => l.StartsWith("error"));
        Run("tap btn_age");
        Assert.True(UIMain.inst.ageTips.activeSelf);
        Run("tap close");
        Assert.False(UIMain.inst.ageTips.activeSelf);
    }

    [Fact]
    public void KeysWalkTurnAndStopAtTheBorder()
    {
        var player = InControl();
        GameEntry.inst.isJoystick = false;
        float x = player.transform.position.x;
        Host.Key(KeyCode.RightArrow, true);
        Host.Run(1);
        // About 1.45 units a second, both on keys and on the stick.
        Assert.InRange(player.transform.position.x, x + 1.4f, x + 1.5f);
        Assert.Equal(PlayerState.run, player.state);
        Assert.Equal("run", GameEntry.Player.audioSource.clip.name);
        Assert.True(GameEntry.Player.audioSource.isPlaying);

        Host.Key(KeyCode.LeftArrow, true);
        Host.Frame();
        Assert.Equal(PlayerState.turn, player.state);
        // Pressing the other arrow starts a turn: the player is flipped and halted for that frame,
        // then runs again within 0.6 s.
        Assert.Equal(-1f, player.transform.localScale.x);
        Assert.Equal(Vector2.zero, player.rb2d.velocity);
        Host.Run(0.6f);
        Assert.Equal(PlayerState.run, player.state);
        Host.Run(2);
        // The run left stops at about -9.7, just short of BorderL's edge at -10, with the velocity
        // zeroed.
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
    public void AnArrowHeldThroughTheWalkToAnItemDoesNotStallIt()
    {
        var player = InControl();
        GameEntry.inst.isJoystick = false;
        Host.Key(KeyCode.RightArrow, true);
        // Past item 5's stand point at x -4.8, so the walk back to it starts with a turn.
        Assert.True(Until(() => player.transform.position.x > -4.6f, 5));
        Run("tap Interact");
        Assert.True(Until(() => Printed("block 5"), 5));
        // The block prints only once the player stands within 0.05 of x -4.8.
        Assert.InRange(player.transform.position.x, -4.85f, -4.75f);
    }

    [Fact]
    public void OneWayLimitsHoldTheOtherKeyBack()
    {
        var player = InControl();
        GameEntry.inst.isJoystick = false;
        player.LimitController(ControllerType.onlyRight);
        float x = player.transform.position.x;
        Host.Key(KeyCode.LeftArrow, true);
        Host.Run(0.5f);
        // With only right allowed, the left arrow neither moves nor turns the player, who stays
        // idle.
        Assert.Equal(x, player.transform.position.x);
        Assert.Equal(1f, player.transform.localScale.x);
        Assert.Equal(PlayerState.idle, player.state);
        Host.Key(KeyCode.RightArrow, true);
        Host.Run(0.5f);
        // Half a second of running: 0.7 units, within 0.05.
        Assert.InRange(player.transform.position.x, x + 0.65f, x + 0.75f);

        player.LimitController(ControllerType.onlyLeft);
        Host.Frame();
        x = player.transform.position.x;
        Host.Run(0.5f);
        Assert.Equal(x, player.transform.position.x);
        // Letting go of the right arrow falls back to the left one, still held.
        Host.Key(KeyCode.RightArrow, false);
        Host.Run(1);
        Assert.Equal(-1f, player.transform.localScale.x);
        Assert.True(player.transform.position.x < x - 0.5f);
    }

    [Fact]
    public void JoystickTiltMovesAtFullSpeed()
    {
        var player = InControl();
        float x = player.transform.position.x;
        Program.Run(new[] { "stick", "0.3" });
        Host.Run(1);
        Assert.InRange(player.transform.position.x, x + 1.4f, x + 1.5f);
        Program.Run(new[] { "stick", "-1" });
        Host.Run(1);
        Assert.Equal(-1f, player.transform.localScale.x);
        Assert.Equal(PlayerState.run, player.state);
        // Of the second, the turn takes up part, so the net result is only x + 0.5 to x + 0.9.
        Assert.InRange(player.transform.position.x, x + 0.5f, x + 0.9f);
    }

    [Fact]
    public void DeepIdleAfterEightSecondsIdleButNotDuringAFlow()
    {
        var player = InControl();
        var animator = player.GetComponent<Animator>();
        // Deep idle starts between 7.5 s and 8.2 s after control returns, that is at about 8 s.
        Host.Run(7.5f);
        Assert.False(animator.GetCurrentAnimatorStateInfo(0).IsName("deepIdle"));
        Host.Run(0.7f);
        Assert.True(animator.GetCurrentAnimatorStateInfo(0).IsName("deepIdle"));

        // The clip has ended; a running flow holds the timer.
        Host.Run(2);
        GameEntry.Chapters.curChapters.flowchart.isFlowing = true;
        // With isFlowing set, 9 s passes with no deep idle; after OnFlowEnd, the full 8 s is
        // counted again from zero.
        Host.Run(9);
        Assert.False(animator.GetCurrentAnimatorStateInfo(0).IsName("deepIdle"));
        GameEntry.Chapters.curChapters.flowchart.OnFlowEnd();
        Host.Run(8.2f);
        Assert.True(animator.GetCurrentAnimatorStateInfo(0).IsName("deepIdle"));
    }

    [Fact]
    public void ItemZoneShowsItsPromptOnlyWhileThePlayerIsInsideAndUnderControl()
    {
        var player = InControl();
        var chapter = GameEntry.Chapters.curChapters;
        // Item 5 spans x -5 to -3, so walking right from -9.3 enters its zone.
        var item = chapter.curScene.transform.Find("item5").GetComponent<ItemInteract>();
        GameObject act = item.transform.Find("act").gameObject;
        Program.Run(new[] { "stick", "1" });
        Assert.True(Until(() => act.activeSelf, 5));
        Program.Run(new[] { "stick", "0" });
        Host.Frame();
        // The chapter records the item and the game UI shows its button one frame after the walk
        // stops.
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
        // Walking on out of the zone hides the prompt; the chapter forgets the item a frame later.
        Assert.True(Until(() => !act.activeSelf, 3));
        Host.Frame();
        Assert.Null(chapter.curInteract);
        Assert.False(UIGame.inst.Interact.activeSelf);
    }

    [Fact]
    public void ItemWithoutAPromptCanBeStoodInWithAndWithoutControl()
    {
        var player = InControl();
        ItemInteract item = null;
        Host.Build(() =>
        {
            var go = Node("item9", Chapter.curScene.transform, typeof(BoxCollider2D), typeof(ItemInteract));
            // A trigger at local x -7.5, between the start point and item 5, with no act child for
            // a prompt.
            go.transform.localPosition = new Vector3(-7.5f, -1.2f, 0);
            go.GetComponent<BoxCollider2D>().isTrigger = true;
            go.GetComponent<BoxCollider2D>().size = new Vector2(1, 3);
            item = go.GetComponent<ItemInteract>();
            item.canInteract = true;
        });
        Program.Run(new[] { "stick", "1" });
        Assert.True(Until(() => Chapter.curInteract == item, 3));
        Program.Run(new[] { "stick", "0" });
        Host.Run(0.2f);
        player.CanController(false);
        Host.Run(0.2f);
        // Losing control inside the zone keeps the item current and prints no error, though the
        // item has no prompt to hide.
        Assert.Same(item, Chapter.curInteract);
        Assert.DoesNotContain(lines, l => l.StartsWith("error"));
    }
}
