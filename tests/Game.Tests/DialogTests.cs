/*
 * Tests of the dialog flow and the speech bubble, played from a save with the player under
 * control. Flows are started by block name, with a prefix for the player's blocks, and only
 * "block" lines show what ran; Say types its line, shows a tip and sets the player's state until a
 * tap ends it.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class DialogTests : InGame
{
    [Fact]
    public void UnknownAndEmptyBlocksAreIgnoredAndPlayerBlocksPrefixed()
    {
        InControl();
        var flow = GameEntry.Chapters.curChapters.flowchart;
        // The lines printed while the save loaded are dropped, so the next check sees only what
        // these calls print.
        lines.Clear();
        // A name with no matching block and an empty name both start nothing and print nothing.
        flow.DoFlow("story");
        flow.DoFlow("");
        Host.Run(0.2f);
        Assert.False(flow.isFlowing);
        Assert.Empty(lines);
        flow.DoFlowPlayer("story");
        Assert.True(flow.isFlowing);
        // While a flow runs, another DoFlow leaves it running and prints no block of its own.
        flow.DoFlow("nope");
        Assert.True(flow.isFlowing);
        Assert.Equal("block 1000001_story", lines[0]);
        Assert.DoesNotContain(lines, l => l.StartsWith("block") && l != lines[0]);
    }

    [Fact]
    public void SayShowsTheBubbleWithTheTalkTipUntilATap()
    {
        var player = InControl();
        var dialogs = (SayDialogs)GameEntry.Player.sayDialog;
        Transform talk = dialogs.tips.Find("talk");
        var animator = player.GetComponent<Animator>();
        bool done = false;
        PlayerState onComplete = PlayerState.think;
        // A tap made before the line neither skips its typing nor its wait.
        Host.Tap();
        Host.Frame();
        dialogs.Say("hello there", true, true, true, true, false, null, () =>
        {
            done = true;
            onComplete = player.state;
        });
        Text text = dialogs.panel.GetComponentInChildren<Text>();
        // Typing starts on the same call: one character at once, and the full line within 1 s.
        Assert.Equal("h", text.text);
        Assert.True(dialogs.panel.gameObject.activeSelf);
        Assert.True(dialogs.tips.gameObject.activeSelf);
        Assert.True(talk.gameObject.activeSelf);
        Assert.False(dialogs.tips.Find("think").gameObject.activeSelf);
        Assert.Equal(PlayerState.talk, player.state);
        Assert.False(animator.GetBool("idle"));
        Host.Run(1);
        Assert.Equal("hello there", text.text);
        Assert.False(done);

        Host.Tap();
        Host.Run(0.1f);
        Assert.True(done);
        // The completion callback already sees the player idle and the idle bool set again.
        Assert.Equal(PlayerState.idle, onComplete);
        Assert.True(animator.GetBool("idle"));
        Assert.False(dialogs.panel.gameObject.activeSelf);
        Assert.False(dialogs.tips.gameObject.activeSelf);
    }

    [Fact]
    public void ItemFlowShowsTheThinkTipThenIdles()
    {
        var player = InControl();
        var dialogs = (SayDialogs)GameEntry.Player.sayDialog;
        // As after the walk to a locked door, which runs its block through DoFlowItem.
        player.CanController(false);
        GameEntry.Chapters.curChapters.flowchart.DoFlowItem("door2_a");
        // An item's block shows the think tip instead of the talk tip and puts the player in the
        // think state until the tap.
        Host.Run(0.5f);
        Assert.True(dialogs.tips.Find("think").gameObject.activeSelf);
        Assert.False(dialogs.tips.Find("talk").gameObject.activeSelf);
        Assert.Equal(PlayerState.think, player.state);
        Host.Tap();
        Host.Run(0.1f);
        Assert.Equal(PlayerState.idle, player.state);
        Assert.False(dialogs.tips.gameObject.activeSelf);
    }
}
