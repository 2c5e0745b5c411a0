/*
 * Drives chapter 00 end to end through scripted input. Each test either builds the world and taps
 * play, or resumes at a plot point with Continue. It then checks the printed log lines (blocks
 * run, views shown, progress reports), the save JSON in PlayerPrefs, and whether the player has
 * control. Scene sections fetched with Section are replayed with Play, often cut with Take, Skip
 * or TakeWhile so the test can insert its own taps and checks. The lines log accumulates through a
 * test, so counts and IndexOf comparisons on it check both that a block ran and in which order.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Fungus;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// Chapter 00 played through the example's world and commands: new game, continue, plot
/// progress through exits, each scene's plot and the mini-games met on the way.
/// </summary>
public class StoryTests : InGame
{
    [Fact]
    public void NewGameOverASaveResetsItReportsPointZeroAndStartsLifadian()
    {
        // A save already at point 3 is planted before the world is built. This proves that play
        // overwrites the save instead of resuming it: the stored JSON goes back to plotPonit 0 and
        // the report is for point 0.
        PlayerPrefs.SetString("PlayerData", "{\"plotPonit\":3,\"curScene\":1}");
        World.Build();
        Run("wait 3");
        Run("tap btn_play");
        Run("wait 3");
        Assert.True(Printed("sdk requestSdkGameProgressPoint(0, )"));
        Assert.True(Printed("view UIGame(Clone): show"));
        Assert.Equal(0, GameEntry.DataSave.GetPlotPoint());
        Assert.Contains("\"plotPonit\":0", PlayerPrefs.GetString("PlayerData"));
        Assert.Equal(Constant.Scene.lifadian, Chapter.curScene.scene);
        Assert.Equal(0, Chapter.chaptersPlot.step);
        // Control is withheld while the opening plot runs, and that plot's block must start within
        // the Until limit.
        Assert.False(Player.IsController);
        Assert.True(Until(() => Printed("block 1000001_00"), 8));
    }

    [Fact]
    public void ContinueResumesJiuloujieWhereTheItemTheLockedDoorAndTheStoryTriggerRunTheirFlows()
    {
        Continue(2);
        Assert.Equal(Constant.Scene.jiuloujie, Chapter.curScene.scene);
        Assert.Equal(2, Chapter.chaptersPlot.step);
        Assert.False(Player.IsController);
        // Control arrives only once the scene's opening plot has finished. Resuming sends no
        // progress report, unlike new game and scene exits.
        Assert.True(Until(() => Player.IsController, 10));
        Assert.DoesNotContain(lines, l => l.StartsWith("sdk requestSdkGameProgressPoint"));
        List<string> section = Section("jiuloujie");
        // Plays the section up to its last Interact tap, so exactly three blocks appear: the item,
        // the locked door's part a and the story trigger, in that order.
        Play(section.Take(section.LastIndexOf("tap Interact")));
        Assert.Equal(new[] { "block 5", "block door2_a", "block 1000001_story" }, lines.Where(l => l.StartsWith("block")));
        Assert.Equal(Constant.Scene.jiuloujie, Chapter.curScene.scene);
        Assert.True(Player.IsController);
    }

    [Fact]
    public void LifajiePlotGivesControlAndItsExitSavesAndReportsTheNextPoint()
    {
        Continue(1);
        List<string> section = Section("lifajie");
        // The dove's last point neither level nor diagonal from the first.
        Transform dove = Chapter.curScene.transform.Find("dovePos");
        Chapter.curScene.transform.Find("path1").localPosition = new Vector3(3, 1.5f, 0);
        Assert.False(Player.IsController);
        Assert.True(Until(() => Player.IsController, 12));
        // After the plot the dove sits exactly on the moved path1 point, so its flight ends on the
        // last point whatever the direction.
        Assert.Equal(new Vector3(3, 1.5f, 0), dove.localPosition);
        // No report for point 2 yet; it is sent only when the exit is taken.
        Assert.False(Printed("sdk requestSdkGameProgressPoint(2, )"));
        // The exit is taken through its prompt rather than the Interact button.
        Play(section.Skip(1).TakeWhile(l => l != "tap Interact"));
        // Tapping the exit's prompt saves point 2, reports it and loads jiuloujie.
        Run("tap 02/act");
        Run("wait 2");
        Assert.True(Printed("sdk requestSdkGameProgressPoint(2, )"));
        Assert.Equal(2, GameEntry.DataSave.GetPlotPoint());
        Assert.Contains("\"plotPonit\":2", PlayerPrefs.GetString("PlayerData"));
        Assert.Equal(Constant.Scene.jiuloujie, Chapter.curScene.scene);
    }

    [Fact]
    public void LifadianMusicGameCountsAHitAMissAndAnEarlyTapThenTheRadioSpeaksFullScreenAndThePlotGivesControl()
    {
        World.Build();
        Run("wait 3");
        // With no save present, the continue button stays hidden.
        Assert.False(UIMain.inst.btn_continue.activeSelf);
        Run("tap btn_play");
        Run("wait 12");
        List<string> music = Section("lifadian");
        Play(music.Take(3));
        var game = (MusicGame)Chapter.miniGame.GetGame(MiniGameType.music);
        bool completed = false;
        // The original onComplete is kept and called from the wrapper, so the plot still advances
        // while the test records that the game finished.
        Action plotDone = game.onComplete;
        game.onComplete = () =>
        {
            completed = true;
            plotDone();
        };
        MusicPoint first = Assert.Single(game.leftItems);
        // The first left note is hit: the tap removes it from leftItems and isMiss stays false.
        Run("tap leftClick");
        Assert.DoesNotContain(first, game.leftItems);
        Assert.False(first.isMiss);
        Run("wait 0.5");
        MusicPoint second = Assert.Single(game.leftItems);
        // The second left note gets no tap, and after this wait it is flagged as missed.
        Run("wait 2.87");
        Assert.True(second.isMiss);
        // A tap before the note reaches its gear stops it and takes it away.
        MusicPoint early = Assert.Single(game.rightItems);
        Run("tap rightClick");
        Assert.Equal(0f, early.speed);
        // The stopped note leaves rightItems only after a short delay, and it is not counted as a
        // miss.
        Run("wait 0.5");
        Assert.DoesNotContain(early, game.rightItems);
        Assert.False(early.isMiss);
        Run("wait 2.5");
        // The section from its eighth line on plays out the rest of the game, whose completion
        // hands over to the plot.
        Play(music.Skip(7));
        Assert.True(Until(() => completed, 5));
        Assert.False(Player.IsController);
        Play(Section("The phone rings"));
        Assert.True(Until(() => Player.IsController, 3));
        // The radio's line went through the full-screen dialog, and a tap moved on to block 03.
        var radio = Chapter.curScene.transform.Find("radio").GetComponent<Character>();
        // The radio's say dialog is the full-screen UISayDialogs, and its text shows the line as
        // "(1000001_02)".
        Assert.Equal("(1000001_02)", Assert.IsType<UISayDialogs>(radio.SetSayDialog).GetComponentInChildren<Text>().text);
        Assert.True(lines.IndexOf("say radio: (1000001_02)") < lines.IndexOf("block 1000001_03"));
        // Finishing the music game and the phone plot does not move the saved point.
        Assert.Equal(0, GameEntry.DataSave.GetPlotPoint());
    }

    [Fact]
    public void XiulijiePlotGivesControlAndTheTouchTriggerOnTheWayMakesTheDogBark()
    {
        Continue(3);
        Assert.Equal(Constant.Scene.xiulijie, Chapter.curScene.scene);
        Assert.False(Player.IsController);
        Assert.True(Until(() => Player.IsController, 10));
        // The bark comes only from the touch trigger met in the replayed section, not from the
        // scene's plot.
        Assert.False(Printed("audio Dog: play bark"));
        Play(Section("xiulijie").Skip(1));
        Assert.True(Printed("audio Dog: play bark"));
    }

    [Fact]
    public void XiaoxueluDialogsRunOnceEachWhenTappedPromptlyThenGiveControl()
    {
        Continue(4);
        // Each dialog is tapped through promptly. The checks below require that block 05 ran
        // exactly once and that no "already running" message was logged; on failure, the block
        // lines are printed.
        Say("04", "05", "06", "07", "08");
        Assert.True(Until(() => Player.IsController, 25));
        Assert.True(1 == lines.Count(l => l == "block 1000001_05"), string.Join("\n", lines.Where(l => l.StartsWith("block"))));
        Assert.DoesNotContain(lines, l => l.EndsWith("already running"));

        // lili's first talk, then her random one.
        GameObject act = Chapter.GetRoleController(RoleID.lili).transform.Find("role/act").gameObject;
        // The stick is held until lili's act marker shows, which brings her within reach, and
        // stick 0 stops the movement.
        Run("stick 1");
        Assert.True(Until(() => act.activeSelf, 8));
        Run("stick 0");
        foreach (string block in new[] { "block 0_00", "block 0_01" })
        {
            Assert.True(Until(() => UIGame.inst.Interact.activeSelf, 5));
            Run("tap Interact");
            Assert.True(Until(() => Printed(block), 6), block);
            Run("wait 0.5");
            // The tap closes each talk so that Interact can show again for the next round.
            Run("tap");
        }
    }

    [Fact]
    public void CaihuadiFingerGuessHandsTheTappedHandToThePlotThenGivesControl()
    {
        Continue(5);
        // The dialogs and taps follow the game's rounds: shitou first, then jiandao, whose pose is
        // checked below, and finally bu.
        Say("101");
        Run("wait 3");
        Run("tap shitou");
        Say("102", "103", "104");
        Run("wait 3");
        Run("tap jiandao");
        Say("105");

        // The tapped hand is the pose that both hold for a while, then both go back to -1.
        Animator player = Player.GetComponent<Animator>();
        Animator lili = Chapter.GetRoleController(RoleID.lili).transform.Find("role").GetComponent<Animator>();
        Run("wait 1.5");
        Assert.Equal((float)FingerGuessType.jiandao, player.GetFloat("fingerGuessType"));
        Assert.Equal((float)FingerGuessType.jiandao, lili.GetFloat("fingerGuessType"));
        Run("wait 1");
        Assert.Equal((float)FingerGuessType.jiandao, player.GetFloat("fingerGuessType"));
        Assert.True(Until(() => player.GetFloat("fingerGuessType") == -1 && lili.GetFloat("fingerGuessType") == -1, 2));
        Say("106");
        Run("wait 2");
        Run("tap bu");
        Say("107", "108");
        Assert.True(Until(() => Player.IsController, 10));

        // On the keyboard each left press starts one bonus dialog.
        GameEntry.inst.isJoystick = false;
        for (int i = 1; i <= 2; i++)
        {
            // The key is held for 0.1 and then released, so one press is registered.
            Host.Key(KeyCode.LeftArrow, true);
            Run("wait 0.1");
            Host.Key(KeyCode.LeftArrow, false);
            // Two presses give dialogs 1001 and 1002, control comes back after each, and 1003
            // never runs.
            Say("100" + i);
            Run("wait 3");
            Assert.True(Player.IsController);
        }
        Assert.False(Printed("block 1000001_1003"));
    }

    [Fact]
    public void HeanDuelDrainsTheBossBarAndTheEndScreenLeadsBackToTheMenu()
    {
        Continue(6);
        List<string> section = Section("hean");
        int skill = section.IndexOf("tap skill0");
        // Plays up to two lines past the first skill tap. The boss bar is still full until its
        // drain has run.
        Play(section.Take(skill + 3));
        MonstersGame monsters = ((PlotHean)Chapter.curScene.scenePlot).game;
        Assert.Equal(1f, monsters.roleHp.hplabel.fillAmount);
        Assert.True(Until(() => Printed("block monsters_end_1"), 6));
        // One hit takes the bar from 1 to 0.7.
        Assert.Equal(0.7f, monsters.roleHp.hplabel.fillAmount, 3);
        int end = section.IndexOf("show end/Image");
        Play(section.Skip(skill + 3).Take(end - skill - 3));
        // There are three rounds: monsters_ready runs three times, and the third end block comes
        // before the completion block.
        Assert.Equal(3, lines.Count(l => l == "block monsters_ready"));
        Assert.True(lines.IndexOf("block monsters_end_3") < lines.IndexOf("block monsters_complete"));
        Assert.True(Printed("sdk requestSdkGameProgressPoint(7, )"));
        Assert.True(Printed("view UIEnd(Clone): show"));
        // Point 7 is reported at the chapter's end, yet the saved point stays 0.
        Assert.Equal(0, GameEntry.DataSave.GetPlotPoint());
        // Counting the menu shows before the tap isolates the one that the end screen's tap opens.
        int menus = lines.Count(l => l == "view UIMain(Clone): show");
        Run("tap end/Image");
        Assert.Equal(menus + 1, lines.Count(l => l == "view UIMain(Clone): show"));
        Assert.True(Printed("view UIEnd(Clone): hide"));
    }

    [Fact]
    public void UIInteractRunsItsPartOfTheFlowAndChapterEndOpensTheEndForm()
    {
        InControl();
        var ui = World.Node(Chapter.curScene.transform, "uiInteract", typeof(UIInteract)).GetComponent<UIInteract>();
        ui.roleID = "door2";
        ui.startPart = "a";
        // OnAct runs the block named by roleID, joined to startPart with an underscore when
        // startPart is set: door2 and a give door2_a, while 5 with an empty part gives 5.
        ui.OnAct();
        Run("wait 0.5");
        // This tap closes the door dialog before the second OnAct.
        Run("tap");
        ui.roleID = "5";
        ui.startPart = "";
        ui.OnAct();
        Assert.Equal(new[] { "block door2_a", "block 5" }, lines.Where(l => l.StartsWith("block")));

        // ChapterEnd.OnAct opens the end form and registers it, so GetUIForm returns the same
        // instance as UIEnd.inst.
        World.Node(Chapter.curScene.transform, "end", typeof(ChapterEnd)).GetComponent<ChapterEnd>().OnAct();
        Assert.True(Printed("view UIEnd(Clone): show"));
        Assert.Same(UIEnd.inst, GameEntry.UI.GetUIForm(UIFormId.UIEnd));
    }
}
