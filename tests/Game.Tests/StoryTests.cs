using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// Chapter 00 played through the example's world and commands: new game, continue, plot
/// progress through exits, each scene's plot and the mini-games met on the way.
/// </summary>
public class StoryTests : Engine
{
    static PlayerController Player
    {
        get { return GameEntry.Player.controller; }
    }

    static ChaptersController Chapter
    {
        get { return GameEntry.Chapters.curChapters; }
    }

    static void Run(string command)
    {
        Program.Run(command.Split(' ', StringSplitOptions.RemoveEmptyEntries));
    }

    static void Play(IEnumerable<string> commands)
    {
        foreach (string command in commands)
        {
            Run(command);
        }
    }

    /// <summary>
    /// The commands of one section of example/play.txt, from its "# title" comment to the next.
    /// </summary>
    static List<string> Section(string title)
    {
        string dir = AppContext.BaseDirectory;
        while (!File.Exists(Path.Combine(dir, "example", "play.txt")))
        {
            dir = Path.GetDirectoryName(dir);
        }
        return File.ReadAllLines(Path.Combine(dir, "example", "play.txt"))
            .SkipWhile(l => !l.StartsWith("# " + title)).Skip(1)
            .TakeWhile(l => !l.StartsWith("#")).Where(l => l.Trim().Length > 0).ToList();
    }

    /// <summary>
    /// Runs the frame loop until the condition holds or the time is up.
    /// </summary>
    static bool Until(Func<bool> condition, float seconds)
    {
        for (float t = 0; t < seconds && !condition(); t += 0.05f)
        {
            Host.Run(0.05f);
        }
        return condition();
    }

    bool Printed(string line)
    {
        return lines.Contains(line);
    }

    /// <summary>
    /// Waits for each player block in turn, then taps its line away.
    /// </summary>
    void Say(params string[] ids)
    {
        foreach (string id in ids)
        {
            Assert.True(Until(() => Printed("block 1000001_" + id), 25), "block " + id);
            Assert.False(Player.IsController);
            Run("wait 0.5");
            Run("tap");
        }
    }

    void Continue(int point)
    {
        PlayerPrefs.SetString("PlayerData", "{\"plotPonit\":" + point + ",\"curScene\":1}");
        World.Build();
        Run("wait 3");
        Assert.True(UIMain.inst.btn_continue.activeSelf);
        Run("tap btn_continue");
        Assert.True(Until(() => Chapter != null && Chapter.curScene != null, 3));
    }

    [Fact]
    public void NewGameOverASaveResetsItReportsPointZeroAndStartsLifadian()
    {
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
        Assert.False(Player.IsController);
        Assert.True(Until(() => Printed("block 1000001_00"), 8));
    }

    [Fact]
    public void ContinueResumesJiuloujieWithItsPlotThenGivesControl()
    {
        Continue(2);
        Assert.Equal(Constant.Scene.jiuloujie, Chapter.curScene.scene);
        Assert.Equal(2, Chapter.chaptersPlot.step);
        Assert.False(Player.IsController);
        Assert.True(Until(() => Player.IsController, 10));
        Assert.DoesNotContain(lines, l => l.StartsWith("sdk requestSdkGameProgressPoint"));
    }

    [Fact]
    public void LifajiePlotGivesControlAndItsExitSavesAndReportsTheNextPoint()
    {
        Continue(1);
        List<string> section = Section("lifajie");
        Assert.False(Player.IsController);
        Assert.True(Until(() => Player.IsController, 12));
        Assert.False(Printed("sdk requestSdkGameProgressPoint(2, )"));
        Play(section.Skip(1));
        Assert.True(Printed("sdk requestSdkGameProgressPoint(2, )"));
        Assert.Equal(2, GameEntry.DataSave.GetPlotPoint());
        Assert.Contains("\"plotPonit\":2", PlayerPrefs.GetString("PlayerData"));
        Assert.Equal(Constant.Scene.jiuloujie, Chapter.curScene.scene);
    }

    [Fact]
    public void LifadianMusicGameCountsAHitAndAMissThenThePlotGivesControl()
    {
        World.Build();
        Run("wait 3");
        Assert.False(UIMain.inst.btn_continue.activeSelf);
        Run("tap btn_play");
        Run("wait 12");
        List<string> music = Section("lifadian");
        Play(music.Take(3));
        var game = (MusicGame)Chapter.miniGame.GetGame(MiniGameType.music);
        bool completed = false;
        Action plotDone = game.onComplete;
        game.onComplete = () =>
        {
            completed = true;
            plotDone();
        };
        MusicPoint first = Assert.Single(game.leftItems);
        Run("tap leftClick");
        Assert.DoesNotContain(first, game.leftItems);
        Assert.False(first.isMiss);
        Run("wait 0.5");
        MusicPoint second = Assert.Single(game.leftItems);
        Run("wait 2.87");
        Assert.True(second.isMiss);
        Play(music.Skip(5));
        Assert.True(Until(() => completed, 5));
        Assert.False(Player.IsController);
        Play(Section("The phone rings"));
        Assert.True(Until(() => Player.IsController, 3));
        Assert.Equal(0, GameEntry.DataSave.GetPlotPoint());
    }

    [Fact]
    public void XiulijiePlotGivesControl()
    {
        Continue(3);
        Assert.Equal(Constant.Scene.xiulijie, Chapter.curScene.scene);
        Assert.False(Player.IsController);
        Assert.True(Until(() => Player.IsController, 10));
    }

    [Fact]
    public void XiaoxueluDialogsRunOnceEachWhenTappedPromptlyThenGiveControl()
    {
        Continue(4);
        Say("04", "05", "06", "07", "08");
        Assert.True(Until(() => Player.IsController, 25));
        Assert.True(1 == lines.Count(l => l == "block 1000001_05"), string.Join("\n", lines.Where(l => l.StartsWith("block"))));
        Assert.DoesNotContain(lines, l => l.EndsWith("already running"));
    }

    [Fact]
    public void CaihuadiFingerGuessHandsTheTappedHandToThePlotThenGivesControl()
    {
        Continue(5);
        Say("101");
        Run("wait 3");
        Run("tap shitou");
        Say("102", "103", "104");
        FingerGuessGame game = ((PlotCaihuadi)Chapter.curScene.scenePlot).game;
        Action<FingerGuessType> plotTakes = game.onComplete;
        var handed = new List<FingerGuessType>();
        game.onComplete = hand =>
        {
            handed.Add(hand);
            plotTakes(hand);
        };
        Run("wait 3");
        Run("tap jiandao");
        Assert.Equal(new[] { FingerGuessType.jiandao }, handed);
        Say("105", "106");
        Run("wait 2");
        Run("tap bu");
        Say("107", "108");
        Assert.True(Until(() => Player.IsController, 10));
    }

    [Fact]
    public void HeanDuelDrainsTheBossBarAndTheEndScreenLeadsBackToTheMenu()
    {
        Continue(6);
        List<string> section = Section("hean");
        int skill = section.IndexOf("tap skill0");
        Play(section.Take(skill + 3));
        MonstersGame monsters = ((PlotHean)Chapter.curScene.scenePlot).game;
        Assert.Equal(1f, monsters.roleHp.hplabel.fillAmount);
        Assert.True(Until(() => Printed("block monsters_end_1"), 6));
        Assert.Equal(0.7f, monsters.roleHp.hplabel.fillAmount, 3);
        int end = section.IndexOf("show end/Image");
        Play(section.Skip(skill + 3).Take(end - skill - 3));
        Assert.True(Printed("block monsters_complete"));
        Assert.True(Printed("sdk requestSdkGameProgressPoint(7, )"));
        Assert.True(Printed("view UIEnd(Clone): show"));
        Assert.Equal(0, GameEntry.DataSave.GetPlotPoint());
        int menus = lines.Count(l => l == "view UIMain(Clone): show");
        Run("tap end/Image");
        Assert.Equal(menus + 1, lines.Count(l => l == "view UIMain(Clone): show"));
        Assert.True(Printed("view UIEnd(Clone): hide"));
    }
}
